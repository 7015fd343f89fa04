/*
 * Base Forms activity that sets up the app's shared plumbing. OnCreate initializes the framework,
 * Xamarin.Forms, Popup, CurrentActivity and Essentials. Permission results are passed on to
 * subscribers and Essentials, and activity results go to the Facebook plugin. Process-wide
 * exception hooks route to HandleException. Facebook and Firebase setup are opt-in calls for
 * subclasses, each guarded by a flag in the lazily resolved IAppInstanceSettings so it runs once
 * while those settings hold the flag.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using NORRATEC.Android.Shared.EventArguments;
using NORRATEC.Interfaces;
using System.Threading.Tasks;
using Plugin.Fingerprint;
using Xamarin.Essentials;


namespace NORRATEC.Android.Shared
{
	
	public abstract class NorratecFormsAppCompatActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
	{
        private IAppInstanceSettings _appInstanceSettings;
		
        public event EventHandler<PermissionRequestResultArgs> PermissionRequestResultReceived;

        /// <summary>
        /// Resolved from the service provider on first use and cached for this activity instance.
        /// </summary>
        private IAppInstanceSettings AppInstanceSettings => _appInstanceSettings ??
                                                            (_appInstanceSettings =
                                                                NORRATEC.Extensions.Fundamentals.ServiceProvider.ResolveService<IAppInstanceSettings>());
        protected static NORRATEC.Logging.Abstractions.ILogger Logger => NORRATEC.Extensions.Fundamentals.Logger;

        protected NorratecFormsAppCompatActivity()
        {
            // Handlers are attached per instance and detached in OnDestroy, so a destroyed
            // activity no longer logs.
            AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException += TaskSchedulerOnUnobservedTaskException;
            AndroidEnvironment.UnhandledExceptionRaiser += AndroidEnvironmentOnUnhandledException;
        }
		
		protected override void OnCreate(Bundle savedInstanceState)
		{
            // The resolver is a lambda, so the fingerprint plugin reads Platform.CurrentActivity
            // each time it needs an activity instead of holding on to this one.
            CrossFingerprint.SetCurrentActivityResolver(() => Platform.CurrentActivity);

            base.OnCreate(savedInstanceState);

            // Passes this activity as the startup class to the Forms-level framework
            // initialization.
            NorratecFramework.Init(this);

            global::Xamarin.Forms.Forms.Init(this, savedInstanceState);
            global::Rg.Plugins.Popup.Popup.Init(this);
            Plugin.CurrentActivity.CrossCurrentActivity.Current.Init(this, savedInstanceState);
            Platform.Init(this, savedInstanceState);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
            if (PermissionRequestResultReceived != null)
            {
                // Raises the event once per permission, pairing permissions[i] with
                // grantResults[i] by index, so a request for two permissions gives two events;
                // grantResults must be at least as long as permissions.
                for (var i = 0; i < permissions.Length; i++)
                {
                    PermissionRequestResultReceived.Invoke(this, new PermissionRequestResultArgs(permissions[i], grantResults[i]));
                }
            }
            // Essentials is notified whether or not anyone subscribed, so its own pending
            // permission requests still get their results.
            Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // The flag is set by InitializeFacebookClient; until a subclass calls it, results are
            // not passed to the Facebook plugin.
            if (AppInstanceSettings.IsFacebookClientInitialized)
            {
                Plugin.FacebookClient.FacebookClientManager.OnActivityResult(requestCode, resultCode, data);
            }
        }

        protected override void OnDestroy()
        {
            // Releases the shared service provider, then detaches the three exception handlers
            // attached in the constructor.
            NORRATEC.Extensions.Fundamentals.ServiceProvider.Release();
            AppDomain.CurrentDomain.UnhandledException -= CurrentDomainOnUnhandledException;
            TaskScheduler.UnobservedTaskException -= TaskSchedulerOnUnobservedTaskException;
            AndroidEnvironment.UnhandledExceptionRaiser -= AndroidEnvironmentOnUnhandledException;
            base.OnDestroy();
        }

        /// <summary>
        /// Logs the exception and throws it again; this runs for all three exception hooks, and
        /// subclasses can override it to handle them differently.
        /// </summary>
        protected virtual void HandleException(Exception ex)
        {
            Logger.Log(ex);
            throw ex;
        }

        protected void InitializeFacebookClient()
        {
            if (AppInstanceSettings.IsFacebookClientInitialized)
            {
                return;
            }
            Plugin.FacebookClient.FacebookClientManager.Initialize(this);
            AppInstanceSettings.IsFacebookClientInitialized = true;
        }

        protected void InitializeFirebaseAnalytics(bool startScreenTracking = true)
        {
            if (AppInstanceSettings.IsFirebaseAnalyticsInitialized)
            {
                return;
            }

            // The flag is set before tracking starts and also when startScreenTracking is false,
            // so a later call with true returns early and never starts tracking.
            AppInstanceSettings.IsFirebaseAnalyticsInitialized = true;

            if (startScreenTracking)
            {
                var analyticsService = NORRATEC.Extensions.Fundamentals.ServiceProvider.ResolveService<INorratecAnalyticsService>();
                analyticsService.StartScreenTracking();
            }
        }

        private void AndroidEnvironmentOnUnhandledException(object sender, RaiseThrowableEventArgs e)
        {
            HandleException(e.Exception);
        }

        private void TaskSchedulerOnUnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            HandleException(e.Exception);
        }

        private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // An ExceptionObject that is not an Exception reaches HandleException as null.
            HandleException(e.ExceptionObject as Exception);
        }
         
    }
}
