/*
 * Supplies device details to shared UI code: safe-area insets built from the status bar service
 * and the system navigation bar dimension, the notification permission state, and actions that
 * clear WebView storage and send the app to the background.
 */
using System.Threading.Tasks;
using AndroidX.Core.App;
using NORRATEC.Extensions;
using NORRATEC.Framework.Forms.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using Plugin.CurrentActivity;
using Xamarin.Essentials;
using Xamarin.Forms;
using Application = Android.App.Application;
using WebStorage = Android.Webkit.WebStorage;

namespace NORRATEC.Android.Shared.Services
{
    public class DeviceSpecificService : IDeviceSpecificService
    {
        private readonly IStatusBarService _statusBarService;

        public DeviceSpecificService()
        {
            _statusBarService = Fundamentals.ServiceProvider.ResolveService<IStatusBarService>();
        }

        public Thickness GetSafeAreaInsets()
        {
            var bottomHeight = 0d;

            // Looks up the platform's navigation_bar_height dimension; 0 means it was not found or
            // the resources were null, which leaves the bottom inset at 0.
            var navigationBarId = CrossCurrentActivity.Current.Activity.Resources
                ?.GetIdentifier("navigation_bar_height", "dimen", "android") ?? 0;

            if (navigationBarId > 0)
            {
                var navigationBarHeightPixels = CrossCurrentActivity.Current.Activity.Resources
                    ?.GetDimensionPixelSize(navigationBarId);
                if (navigationBarHeightPixels != null)
                {
                    // Converts pixels to device-independent units, so 126 px at density 3.0 gives
                    // 42.
                    bottomHeight = (int)navigationBarHeightPixels / DeviceDisplay.MainDisplayInfo.Density;
                }
            }

            var topHeight = _statusBarService.GetHeight();

            return new Thickness(0, topHeight, 0, bottomHeight);
        }

        /// <summary>
        /// Always 0 here, since the method reads nothing from the device.
        /// </summary>
        public double GetTabBarHeight()
        {
            return 0;
        }

        /// <summary>
        /// Any failure while asking the system is reported as disabled rather than thrown.
        /// </summary>
        public Task<bool> NotificationsEnabledAsync()
        {
            try
            {
                var notificationManagerCompat = NotificationManagerCompat.From(Application.Context);
                var notificationsEnabled = notificationManagerCompat.AreNotificationsEnabled();

                return Task.FromResult(notificationsEnabled);
            }
            catch
            {
                return Task.FromResult(false);
            }
        }

        public void ClearWebViewCache()
        {
            WebStorage.Instance?.DeleteAllData();
        }

        public void MinimizeApp()
        {
            // Passing true moves the whole task back even when the current activity is not its
            // root.
            CrossCurrentActivity.Current.Activity.MoveTaskToBack(true);
        }
    }
}
