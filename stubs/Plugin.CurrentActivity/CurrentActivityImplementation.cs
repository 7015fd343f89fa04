// Stand-in for Plugin.CurrentActivity (the Android implementation): once started by an activity,
// follows the activity life-cycle so that Activity is the one created or resumed last (null once
// it is destroyed).
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.CurrentActivity
{
    /// <summary>
    /// Every Init call sets Activity, but only the first registers for callbacks. A destroy clears
    /// Activity only if Activity still holds that same activity, so an older screen's late destroy
    /// keeps the newer one.
    /// </summary>
    public class CurrentActivityImplementation : ICurrentActivity, Application.IActivityLifecycleCallbacks
    {
        private readonly object _syncRoot = new object();
        private Activity _activity;
        private bool _isListening;

        public Activity Activity
        {
            get { lock (_syncRoot) return _activity; }
            set { lock (_syncRoot) _activity = value; }
        }

        public Context AppContext => Application.Context;

        public void Init(Activity activity, Bundle bundle)
        {
            lock (_syncRoot)
            {
                _activity = activity;
                if (_isListening)
                {
                    return;
                }

                _isListening = true;
            }

            activity.Application.RegisterActivityLifecycleCallbacks(this);
        }

        void Application.IActivityLifecycleCallbacks.OnActivityCreated(Activity activity, Bundle savedInstanceState) => Activity = activity;

        void Application.IActivityLifecycleCallbacks.OnActivityResumed(Activity activity) => Activity = activity;

        void Application.IActivityLifecycleCallbacks.OnActivityPaused(Activity activity)
        {
        }

        void Application.IActivityLifecycleCallbacks.OnActivityDestroyed(Activity activity)
        {
            lock (_syncRoot)
            {
                if (_activity == activity)
                {
                    _activity = null;
                }
            }
        }
    }
}
