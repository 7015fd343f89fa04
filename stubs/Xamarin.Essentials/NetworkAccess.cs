// Stand-in for Xamarin.Essentials.NetworkAccess (device network state; the served netstandard build only throws).
namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        Unknown = 0,
        None = 1,
        Local = 2,
        ConstrainedInternet = 3,
        Internet = 4
    }
}
