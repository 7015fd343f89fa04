// Stand-in for Xamarin.Essentials.Platform (Android): the Essentials start an activity makes. It
// follows the app's current activity through the activity life-cycle (the one created or resumed
// last), says the app runs on Android, and keeps the permission results the activity forwards
// (Essentials' own permission requests are answered at once here, so none is left waiting).
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<(int RequestCode, string Permission, Permission Result)> PermissionResults =
            new List<(int, string, Permission)>();
        private static readonly LifecycleListener Listener = new LifecycleListener();
        private static bool _isListening;
        private static Activity _currentActivity;

        public static Activity CurrentActivity
        {
            get { lock (SyncRoot) return _currentActivity; }
        }

        /// <summary>
        /// The permission results forwarded so far, oldest first.
        /// </summary>
        public static IReadOnlyList<(int RequestCode, string Permission, Permission Result)> ReceivedPermissionResults
        {
            get { lock (SyncRoot) return PermissionResults.ToList(); }
        }

        public static void Init(Activity activity, Bundle bundle)
        {
            lock (SyncRoot)
            {
                _currentActivity = activity;
                if (!_isListening)
                {
                    activity.Application.RegisterActivityLifecycleCallbacks(Listener);
                    _isListening = true;
                }
            }

            DeviceInfo.Platform = DevicePlatform.Android;
        }

        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            lock (SyncRoot)
            {
                for (var i = 0; i < permissions.Length; i++)
                {
                    PermissionResults.Add((requestCode, permissions[i], grantResults[i]));
                }
            }
        }

        private static void SetCurrent(Activity activity)
        {
            lock (SyncRoot)
            {
                _currentActivity = activity;
            }
        }

        private sealed class LifecycleListener : Application.IActivityLifecycleCallbacks
        {
            public void OnActivityCreated(Activity activity, Bundle savedInstanceState) => SetCurrent(activity);

            public void OnActivityResumed(Activity activity) => SetCurrent(activity);

            public void OnActivityPaused(Activity activity)
            {
            }

            public void OnActivityDestroyed(Activity activity)
            {
                lock (SyncRoot)
                {
                    if (_currentActivity == activity)
                    {
                        _currentActivity = null;
                    }
                }
            }
        }
    }
}
