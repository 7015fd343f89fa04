// Stand-in for Xamarin.Essentials.DeviceDisplay: the phone's main display, read from the Android
// stand-in's screen metrics.
namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        public static DisplayInfo MainDisplayInfo =>
            new DisplayInfo(Android.App.Application.Context.Resources.DisplayMetrics.Density);
    }
}
