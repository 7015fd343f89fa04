// Stand-in for Xamarin.Essentials.BrowserLaunchMode: in-app (system preferred) or external browser.
namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred = 0,
        External = 1
    }
}
