using Android.Views;
using NORRATEC.Mvvm.Interfaces;
using Plugin.CurrentActivity;
using Xamarin.Essentials;

namespace NORRATEC.Android.Shared.Services
{
    /// <summary>
    /// The Android status bar: its height from the system resources, shown or hidden by the current
    /// activity's full-screen flag.
    /// </summary>
    public class StatusBarService : IStatusBarService
    {
        /// <summary>
        /// In device-independent units; 0 when the system defines no status_bar_height resource.
        /// </summary>
        public double GetHeight()
        {
            var resources = CrossCurrentActivity.Current.Activity.Resources;
            var statusBarId = resources.GetIdentifier("status_bar_height", "dimen", "android");

            return statusBarId > 0
                ? resources.GetDimensionPixelSize(statusBarId) / DeviceDisplay.MainDisplayInfo.Density
                : 0;
        }

        public void HideStatusBar()
        {
            CrossCurrentActivity.Current.Activity.Window.AddFlags(WindowManagerFlags.Fullscreen);
        }

        public void ShowStatusBar()
        {
            CrossCurrentActivity.Current.Activity.Window.ClearFlags(WindowManagerFlags.Fullscreen);
        }
    }
}
