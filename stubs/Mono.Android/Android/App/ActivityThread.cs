// Stand-in for Mono.Android (the activity manager and the main thread's message loop): runs the
// app's activities as the OS does. Work for the main thread runs one message at a time: at once when
// the main thread is idle, otherwise after the message it is running (so an activity that finishes
// itself in OnCreate is torn down once OnCreate has returned). The activities of the app's task
// form a back stack; the top one is the screen shown.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;

namespace Android.App
{
    internal static class ActivityThread
    {
        private static readonly object QueueLock = new object();
        private static readonly Queue<Action> Messages = new Queue<Action>();
        private static readonly List<Activity> BackStack = new List<Activity>();
        private static bool _running;

        public static void Post(Action message)
        {
            lock (QueueLock)
            {
                Messages.Enqueue(message);
                if (_running)
                {
                    return;
                }

                _running = true;
            }

            try
            {
                while (true)
                {
                    Action next;
                    lock (QueueLock)
                    {
                        if (Messages.Count == 0)
                        {
                            _running = false;
                            return;
                        }

                        next = Messages.Dequeue();
                    }

                    next();
                }
            }
            catch
            {
                // An exception on the main thread ends the app: its pending messages go with it.
                lock (QueueLock)
                {
                    Messages.Clear();
                    _running = false;
                }

                throw;
            }
        }

        /// <summary>
        /// Resolves the intent at once (so the caller sees ActivityNotFoundException), then launches
        /// an activity of the app on the main thread, or hands the address to the other app that
        /// opens it.
        /// </summary>
        public static void StartActivity(Context caller, Intent intent, int requestCode, bool fromSystem = false)
        {
            if (!fromSystem && !(caller is Activity) && (intent.Flags & ActivityFlags.NewTask) == 0)
            {
                throw new AndroidRuntimeException(
                    "Calling startActivity() from outside of an Activity context requires the FLAG_ACTIVITY_NEW_TASK flag.");
            }

            if (intent.ActivityType != null)
            {
                if (!typeof(Activity).IsAssignableFrom(intent.ActivityType) || intent.ActivityType.IsAbstract)
                {
                    throw new ActivityNotFoundException($"Unable to find explicit activity class {intent.ActivityType.FullName}");
                }

                var launchIntent = new Intent(intent);
                Post(() => Launch(caller as Activity, launchIntent, requestCode));
                return;
            }

            if (AndroidDevice.HandOver(new Intent(intent)) == null)
            {
                throw new ActivityNotFoundException($"No Activity found to handle Intent {{ act={intent.Action} dat={intent.Data} }}");
            }
        }

        public static void Attach(Activity activity)
        {
            lock (QueueLock)
            {
                if (!BackStack.Contains(activity))
                {
                    BackStack.Add(activity);
                }
            }
        }

        public static void Detach(Activity activity)
        {
            lock (QueueLock)
            {
                BackStack.Remove(activity);
            }
        }

        public static IReadOnlyList<Activity> GetBackStack()
        {
            lock (QueueLock)
            {
                return BackStack.ToList();
            }
        }

        public static void Clear()
        {
            lock (QueueLock)
            {
                BackStack.Clear();
                Messages.Clear();
            }
        }

        /// <summary>
        /// The app's activities as the user leaves for the home screen: the shown one pauses.
        /// </summary>
        public static void MoveTaskToBack()
        {
            Post(() => GetBackStack().LastOrDefault(a => a.IsResumed)?.PerformPause());
        }

        /// <summary>
        /// Finishing: the activity pauses, its caller gets its result, the activity below comes
        /// back, then the finished one is destroyed.
        /// </summary>
        public static void Finish(Activity activity)
        {
            Post(() =>
            {
                if (activity.IsDestroyed)
                {
                    return;
                }

                var wasTop = GetBackStack().LastOrDefault() == activity;
                if (activity.IsResumed)
                {
                    activity.PerformPause();
                }

                Detach(activity);
                var caller = activity.ResultTo;
                if (caller != null && activity.RequestCode >= 0 && !caller.IsDestroyed)
                {
                    caller.PerformActivityResult(activity.RequestCode, Result.Canceled, null);
                }

                var below = GetBackStack().LastOrDefault();
                if (wasTop && below != null && !below.IsResumed)
                {
                    below.PerformResume();
                }

                activity.PerformDestroy();
            });
        }

        private static void Launch(Activity caller, Intent intent, int requestCode)
        {
            // ClearTop on a running activity: those above it close and it gets the intent, as an
            // activity launched singleTop does.
            if ((intent.Flags & ActivityFlags.ClearTop) != 0)
            {
                var existing = GetBackStack().LastOrDefault(a => a.GetType() == intent.ActivityType && !a.IsFinishing);
                if (existing != null)
                {
                    foreach (var above in GetBackStack().SkipWhile(a => a != existing).Skip(1).Reverse())
                    {
                        if (above.IsResumed)
                        {
                            above.PerformPause();
                        }

                        Detach(above);
                        above.PerformDestroy();
                    }

                    existing.PerformNewIntent(intent);
                    if (!existing.IsResumed)
                    {
                        existing.PerformResume();
                    }

                    return;
                }
            }

            var activity = (Activity)Activator.CreateInstance(intent.ActivityType);
            activity.Intent = intent;
            activity.ResultTo = caller;
            activity.RequestCode = requestCode;

            var top = GetBackStack().LastOrDefault();
            if (top != null && top.IsResumed)
            {
                top.PerformPause();
            }

            Attach(activity);
            activity.PerformCreate(null);
            if (!activity.IsFinishing)
            {
                activity.PerformResume();
            }
        }
    }
}
