/*
 * Checks what the app's main activity does over its life on the test phone. At start it
 * initializes Xamarin.Forms and Popup, hands itself to CrossCurrentActivity, Essentials, the
 * fingerprint resolver and the Facebook client, and creates the App with Facebook and Firebase
 * Analytics set up. On destroy it releases the service container and clears the current activity.
 * Other tests check that the activity logs unhandled exceptions while it is alive, passes
 * permission results one permission at a time to its own event and to Essentials, and forwards
 * activity results to the Facebook client. The lists kept by Essentials and the Facebook client
 * grow for the whole process, so tests count from a recorded starting length.
 */
using System;
using System.Linq;
using Android;
using Android.App;
using Android.Content.PM;
using Android.Runtime;
using NORRATEC.Android.Shared.EventArguments;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using NORRATEC.Start;
using Plugin.CurrentActivity;
using Plugin.FacebookClient;
using Plugin.Fingerprint;
using Xamarin.Essentials;
using Xunit;

namespace NORRATEC.Tests.AndroidShared
{
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class StartTests : AndroidTestBase
    {
        [Fact]
        public void MainActivity_starts_the_framework_and_the_app_and_releases_the_container_on_destroy()
        {
            StartOnPhone();

            Assert.True(Xamarin.Forms.Forms.IsInitialized);
            Assert.True(Rg.Plugins.Popup.Popup.IsInitialized);
            Assert.Same(Activity, CrossCurrentActivity.Current.Activity);
            Assert.Same(Activity, Platform.CurrentActivity);
            Assert.Same(Activity, CrossFingerprint.CurrentActivityResolver());
            Assert.Equal(DevicePlatform.Android, DeviceInfo.Platform);
            Assert.Same(Activity, FacebookClientManager.Activity);
            Assert.IsType<App>(Xamarin.Forms.Application.Current);
            Assert.True(Resolve<IAppInstanceSettings>().IsFacebookClientInitialized);
            Assert.True(Resolve<IAppInstanceSettings>().IsFirebaseAnalyticsInitialized);

            Host.CallActivityOnDestroy(Activity);

            // Resolving through the static service provider fails once the container is released.
            Assert.Throws<InvalidOperationException>(() => Fundamentals.ServiceProvider.ResolveService<IAppInstanceSettings>());
            Assert.Null(CrossCurrentActivity.Current.Activity);
        }

        [Fact]
        public void An_unhandled_exception_is_logged_and_still_ends_the_app_until_the_activity_is_destroyed()
        {
            StartOnPhone();
            var crash = new InvalidOperationException("crash");

            // The exception is logged and still rethrown, so it still ends the app.
            Assert.Same(crash, Assert.Throws<InvalidOperationException>(() => AndroidEnvironment.RaiseUnhandledException(crash)));
            Assert.Contains(crash, LoggedErrors);

            // After destroy the logging hook is gone: a new exception is still thrown but no
            // longer logged.
            Host.CallActivityOnDestroy(Activity);
            var later = new InvalidOperationException("after destroy");
            Assert.Throws<InvalidOperationException>(() => AndroidEnvironment.RaiseUnhandledException(later));
            Assert.DoesNotContain(later, LoggedErrors);
        }

        [Fact]
        public void Permission_results_are_raised_one_by_one_and_reach_Essentials()
        {
            StartOnPhone();
            Instrumentation.SetPermissionRequestAnswer(Manifest.Permission.PostNotifications, Permission.Granted);
            var received = new System.Collections.Generic.List<PermissionRequestResultArgs>();
            Activity.PermissionRequestResultReceived += (s, e) => received.Add(e);
            // Results from earlier tests remain in this process-wide list, so only the entries
            // after this count are compared.
            var before = Platform.ReceivedPermissionResults.Count;

            // Request code 9 for two permissions: post notifications is answered Granted, and
            // camera has no answer and comes back Denied.
            Activity.RequestPermissions(new[] { Manifest.Permission.PostNotifications, "android.permission.CAMERA" }, 9);

            // One event per permission, in request order.
            Assert.Equal(new[] { (Manifest.Permission.PostNotifications, Permission.Granted), ("android.permission.CAMERA", Permission.Denied) },
                received.Select(e => (e.Permission, e.Result)));
            // Essentials receives each result together with its request code.
            Assert.Equal(new[] { (9, Manifest.Permission.PostNotifications, Permission.Granted), (9, "android.permission.CAMERA", Permission.Denied) },
                Platform.ReceivedPermissionResults.Skip(before));
        }

        [Fact]
        public void Activity_results_reach_the_Facebook_client()
        {
            StartOnPhone();
            // Earlier results are counted so that exactly one new result can be checked.
            var before = FacebookClientManager.ActivityResults.Count;

            // Request code 64206 with Ok and no data must reach the Facebook client unchanged.
            new Instrumentation().CallActivityOnActivityResult(Activity, 64206, Result.Ok, null);

            Assert.Equal((64206, Result.Ok), FacebookClientManager.ActivityResults.Skip(before).Single());
        }
    }
}
