using Android.App;
using Android.Content;
using Android.OS;
using NORRATEC.Android.Shared;
using NORRATEC.Android.Shared.Services;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Extensions;
using NORRATEC.Framework.Forms.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Models;
using NORRATEC.Mvvm.Interfaces.NorratecEventArgs;
using Xamarin.Forms;

namespace NORRATEC.Start
{
    /// <summary>
    /// The app's Android screen. The framework's base activity starts the framework and the
    /// platform; this registers the Android services the framework module takes from the
    /// DependencyService (and the haptics the feedback service takes from it), loads the App, then
    /// starts the Facebook client, Firebase analytics and the Facebook app events.
    /// </summary>
    [Activity(MainLauncher = true)]
    public class MainActivity : NorratecFormsAppCompatActivity
    {
        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            DependencyService.Register<IAndroidPushNotificationService, AndroidPushNotificationService>();
            DependencyService.Register<IPlatformLatestVersion, LatestVersionService>();
            DependencyService.Register<IDeepLinksService, DeepLinksService>();
            DependencyService.Register<IGooglePayService, GooglePayService>();
            DependencyService.Register<IDeviceSpecificService, DeviceSpecificService>();
            DependencyService.Register<IStatusBarService, StatusBarService>();
            DependencyService.Register<IFirebaseAnalyticsService, FirebaseAnalyticsService>();
            DependencyService.Register<INativeFacebookEventLogger, AndroidFacebookEventLogger>();
            DependencyService.Register<IHapticService, HapticService>();

            LoadApplication(new App());

            InitializeFacebookClient();
            InitializeFirebaseAnalytics();
            Fundamentals.ServiceProvider.ResolveService<IFacebookEventLogger>().Init();
        }

        /// <summary>
        /// A tapped push notification brings this screen back with the message's title and text as
        /// extras; the push handler routes it.
        /// </summary>
        protected override void OnNewIntent(Intent intent)
        {
            base.OnNewIntent(intent);

            if (intent.GetStringExtra("title") == null && intent.GetStringExtra("message") == null)
            {
                return;
            }

            Fundamentals.ServiceProvider.ResolveService<IPushNotificationsHandler>().OnRemoteNotificationTapped(
                new PushNotificationTappedArgs(new AndroidPushNotification(intent.Extras, null, null, 0)));
        }
    }
}
