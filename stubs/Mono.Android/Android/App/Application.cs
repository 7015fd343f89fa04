// Stand-in for Mono.Android (Android.App.Application): the app's process-wide context. Libraries
// that follow the current activity register for its activities' life-cycle here.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    /// <summary>
    /// Each dispatch loops over a copy taken under the lock, so a callback may register another one
    /// mid-loop.
    /// </summary>
    public class Application : Context
    {
        internal static readonly Application Instance = new Application();

        private readonly List<IActivityLifecycleCallbacks> _callbacks = new List<IActivityLifecycleCallbacks>();

        public static Context Context => Instance;

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback)
        {
            lock (_callbacks)
            {
                _callbacks.Add(callback);
            }
        }

        internal void DispatchActivityCreated(Activity activity, Bundle savedInstanceState)
        {
            foreach (var callback in Callbacks())
            {
                callback.OnActivityCreated(activity, savedInstanceState);
            }
        }

        internal void DispatchActivityResumed(Activity activity)
        {
            foreach (var callback in Callbacks())
            {
                callback.OnActivityResumed(activity);
            }
        }

        internal void DispatchActivityPaused(Activity activity)
        {
            foreach (var callback in Callbacks())
            {
                callback.OnActivityPaused(activity);
            }
        }

        internal void DispatchActivityDestroyed(Activity activity)
        {
            foreach (var callback in Callbacks())
            {
                callback.OnActivityDestroyed(activity);
            }
        }

        private IActivityLifecycleCallbacks[] Callbacks()
        {
            lock (_callbacks)
            {
                return _callbacks.ToArray();
            }
        }

        /// <summary>
        /// Android's callbacks also have started, stopped and save-instance-state methods; this
        /// stub's have only these four.
        /// </summary>
        public interface IActivityLifecycleCallbacks
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);

            void OnActivityResumed(Activity activity);

            void OnActivityPaused(Activity activity);

            void OnActivityDestroyed(Activity activity);
        }
    }
}
