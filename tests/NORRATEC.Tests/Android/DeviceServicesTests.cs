/*
 * Exercises the Android side of the app's device services on the test phone: opening deep links
 * and the store, safe areas, notification state, the installed version, clearing web storage,
 * minimizing, haptics, adding calendar events, and two drawing helpers. Most tests start the app
 * with StartOnPhone, resolve a service from it, act, and then compare with what the phone
 * recorded, such as the external intents sent with their target packages or the haptic constants
 * performed. Installed apps, permissions and alert answers are set before the call that depends on
 * them. The span test starts no app and works on a bare TextPaint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Text;
using Android.Views;
using Android.Webkit;
using NORRATEC.Android.Shared.Renderers;
using NORRATEC.Android.Shared.TextStyle;
using NORRATEC.Core;
using NORRATEC.Framework.Forms.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Controls;
using NORRATEC.Mvvm.Effects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Start;
using Plugin.Calendars;
using Plugin.Calendars.Abstractions;
using Plugin.Permissions;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Xunit;
using CalendarPermissionStatus = Plugin.Permissions.Abstractions.PermissionStatus;

namespace NORRATEC.Tests.AndroidShared
{
    /// <summary>
    /// Runs one after another with the other process-wide tests, since the phone, its recorded
    /// intents and the app's static events are shared.
    /// </summary>
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class DeviceServicesTests : AndroidTestBase
    {
        [Fact]
        public async Task Deep_links_open_in_the_app_that_handles_them_else_the_fallback()
        {
            StartOnPhone();
            // Only geo: links get a handler; nothing installed handles the norratec scheme.
            Instrumentation.InstallApp("com.example.maps", "5.0", "geo");
            var deepLinks = Resolve<IDeepLinksService>();

            // True means the link went to the maps app; the false result below comes from the same
            // call for a link no app handles.
            Assert.True(await deepLinks.OpenAsync("geo:-33.86,151.2"));
            Assert.False(await deepLinks.OpenAsync("norratec://orders/7"));
            // With a fallback, the unhandled link gives way to the https address, which the
            // phone's browser opens, as the second recorded intent shows.
            await deepLinks.OpenAsync("norratec://orders/7", "https://norratec.example/orders/7");

            Assert.Equal(new[] { ("com.example.maps", "geo:-33.86,151.2"), ("com.android.chrome", "https://norratec.example/orders/7") },
                Instrumentation.ExternalIntents.Select(i => (i.PackageName, i.Intent.Data.ToString())));
            // Across the attempts at the unhandled link, exactly one ActivityNotFoundException
            // reaches the error log.
            Assert.IsType<global::Android.Content.ActivityNotFoundException>(Assert.Single(LoggedErrors));
        }

        [Fact]
        public async Task Device_specifics_read_and_change_the_phone()
        {
            StartOnPhone();
            var resumed = 0;
            // Counts resumes. The handler is on a static event, so it is removed before the
            // asserts to keep it from counting in later tests.
            EventHandler onResumed = (s, e) => resumed++;
            NorratecApplicationBase<AppContainer, AppConfig>.ApplicationResumed += onResumed;
            var device = Resolve<IDeviceSpecificService>();
            // Gives web storage one origin so that ClearWebViewCache has something to remove; the
            // empty Origins afterwards shows that it was cleared.
            WebStorage.Instance.RecordOrigin("https://norratec.example");

            // The phone reports insets of 24 at the top and 48 at the bottom, and the tab bar
            // height is 0.
            Assert.Equal(new Thickness(0, 24, 0, 48), device.GetSafeAreaInsets());
            Assert.Equal(0, device.GetTabBarHeight());
            // Notifications count as enabled only once the post-notifications permission is
            // granted.
            Assert.False(await device.NotificationsEnabledAsync());
            Instrumentation.SetPermission(Manifest.Permission.PostNotifications, Permission.Granted);
            Assert.True(await device.NotificationsEnabledAsync());
            device.ClearWebViewCache();
            // Minimizing and then resuming the activity must raise ApplicationResumed exactly
            // once, as the counter checks.
            device.MinimizeApp();
            Host.CallActivityOnResume(Activity);
            NorratecApplicationBase<AppContainer, AppConfig>.ApplicationResumed -= onResumed;

            Assert.Empty(WebStorage.Instance.Origins);
            Assert.Equal(1, resumed);
        }

        [Fact]
        public async Task The_installed_version_is_the_package_version_and_the_store_opens_in_Play_or_the_browser()
        {
            // The package name and version are given through StartOnPhone's argument, so the app
            // that starts already sees version 2.3.1.
            StartOnPhone(() => Instrumentation.SetAppPackage("com.norratec.coffee", "2.3.1"));
            var versions = Resolve<IPlatformLatestVersion>();

            Assert.Equal("2.3.1", versions.InstalledVersion);
            // First call: no Play Store is installed, so the store page opens as an https link in
            // the browser.
            await versions.OpenStoreAsync();
            Instrumentation.InstallApp("com.android.vending", "40.1", "market");
            await versions.OpenStoreAsync();

            Assert.Equal(new[]
                {
                    ("com.android.chrome", "https://play.google.com/store/apps/details?id=com.norratec.coffee"),
                    ("com.android.vending", "market://details?id=com.norratec.coffee")
                },
                Instrumentation.ExternalIntents.Select(i => (i.PackageName, i.Intent.Data.ToString())));
        }

        [Fact]
        public void Haptic_feedback_of_the_app_is_performed_by_the_phone()
        {
            StartOnPhone();
            var haptics = Resolve<IHapticFeedbackService>();

            // Success, Warning and Error map, in that order, to Confirm, LongPress and Reject in
            // the list the phone recorded.
            haptics.RunFeedback(HapticType.Success);
            haptics.RunFeedback(HapticType.Warning);
            haptics.RunFeedback(HapticType.Error);

            Assert.Equal(new[] { FeedbackConstants.Confirm, FeedbackConstants.LongPress, FeedbackConstants.Reject }, Instrumentation.HapticFeedbacks);
        }

        /// <summary>
        /// The status starts as Unknown, so the service has to ask, and the answer decides the
        /// outcome: granted adds the event and shows the Added message, denied adds nothing and
        /// shows no alert at all.
        /// </summary>
        [Theory]
        [InlineData(CalendarPermissionStatus.Granted, true)]
        [InlineData(CalendarPermissionStatus.Denied, false)]
        public async Task An_event_goes_into_the_first_writable_calendar_once_permission_is_granted(CalendarPermissionStatus answer, bool added)
        {
            StartOnPhone();
            var permissions = (DevicePermissions)CrossPermissions.Current;
            permissions.SetStatus<CalendarPermission>(CalendarPermissionStatus.Unknown);
            permissions.SetRequestAnswer<CalendarPermission>(answer);
            var calendars = ((DeviceCalendars)CrossCalendars.Current).Calendars;
            calendars.Clear();
            // The first calendar can't take events, so a granted request must skip it and write to
            // the second.
            calendars.Add(new Calendar { CanEditEvents = false });
            calendars.Add(new Calendar { CanEditEvents = true });
            var alerts = new List<string>();
            // Each alert's message is collected and the alert is answered with false, so the test
            // sees exactly which messages the service showed.
            FormsAppCompatActivity.AlertAnswer = alert => { alerts.Add(alert.Message); return false; };
            var pickup = new CalendarEvent();

            await Resolve<ICalendarService>().AddToCalendarAsync(pickup, new CalendarMessages());

            // The read-only calendar stays empty in both cases.
            Assert.Empty(calendars[0].Events);
            Assert.Equal(added, calendars[1].Events.Contains(pickup));
            Assert.Equal(added ? new[] { "Added" } : new string[0], alerts);
        }

        /// <summary>
        /// With a DropShadowEffect of radius 5 the elevation is 15; with no effect, HasShadow alone
        /// gives 6.
        /// </summary>
        [Theory]
        [InlineData(true, 5f, 15f)]
        [InlineData(false, 0f, 6f)]
        public void A_custom_frame_draws_its_drop_shadow_radius_as_elevation(bool withEffect, float radius, float elevation)
        {
            StartOnPhone();
            var frame = new CustomFrame { HasShadow = true };
            if (withEffect)
                frame.Effects.Add(new DropShadowEffect { Radius = radius });
            // The renderer is built on the running activity, which is why this test starts the
            // app.
            var renderer = new CustomFrameRenderer(Activity);

            renderer.SetElement(frame);

            Assert.Equal(elevation, renderer.Elevation);
        }

        [Fact]
        public void A_vertically_aligned_span_sets_its_size_and_centres_on_the_surrounding_text()
        {
            var paint = new TextPaint { TextSize = 30f };

            // UpdateMeasureState changes the paint passed in, so the size and shift are read back
            // from that paint.
            new VerticallyAlignedSpan(15).UpdateMeasureState(paint);

            // Half the ascent of 30 (-13.92) less half the ascent of 15 (-6.96), truncated.
            Assert.Equal((15f, -6), (paint.TextSize, paint.BaselineShift));
        }

        /// <summary>
        /// Messages handed to AddToCalendarAsync; only AddedToCalendarMessage ever appears among
        /// the alerts in these tests.
        /// </summary>
        private sealed class CalendarMessages : ICalendarMessages
        {
            public string PermissionMessage { get; set; } = "Allow calendar access";
            public string AddedToCalendarMessage { get; set; } = "Added";
            public string ErrorMessage { get; set; } = "Could not add";
        }
    }
}
