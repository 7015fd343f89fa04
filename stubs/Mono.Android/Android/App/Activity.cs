// Stand-in for Mono.Android (Android.App.Activity): a screen of the app. The host creates it and
// runs its life-cycle through Instrumentation, as the Android framework does on a device; the base
// life-cycle methods tell the Application's registered callbacks, as on a device.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    /// <summary>
    /// The internal Perform methods set IsResumed, IsDestroyed and Intent before calling the
    /// matching On method. PerformDestroy and Finish act only once, and permission answers are
    /// dropped once the activity is destroyed.
    /// </summary>
    public class Activity : Context
    {
        public Intent Intent { get; set; }

        public Application Application => Application.Instance;

        public Window Window { get; } = new Window();

        public bool IsFinishing { get; private set; }

        public bool IsDestroyed { get; private set; }

        internal bool IsResumed { get; private set; }

        internal Activity ResultTo { get; set; }

        internal int RequestCode { get; set; } = -1;

        public void Finish()
        {
            if (IsFinishing)
            {
                return;
            }

            IsFinishing = true;
            ActivityThread.Finish(this);
        }

        /// <summary>
        /// This stub ignores nonRoot and always returns true, unlike Android, which returns false
        /// without moving the task when nonRoot is false and this activity is not the root of its
        /// task.
        /// </summary>
        public bool MoveTaskToBack(bool nonRoot)
        {
            ActivityThread.MoveTaskToBack();
            return true;
        }

        public override void StartActivity(Intent intent) => StartActivityForResult(intent, -1);

        public void StartActivityForResult(Intent intent, int requestCode) =>
            ActivityThread.StartActivity(this, intent, requestCode);

        /// <summary>
        /// Shows the system prompt; the answers come back through OnRequestPermissionsResult once
        /// the main thread is free.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            ActivityThread.Post(() =>
            {
                var results = new Permission[permissions.Length];
                for (var i = 0; i < permissions.Length; i++)
                {
                    results[i] = AndroidDevice.AskPermission(permissions[i]);
                }

                if (!IsDestroyed)
                {
                    OnRequestPermissionsResult(requestCode, permissions, results);
                }
            });
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
        {
        }

        protected virtual void OnCreate(Bundle savedInstanceState) => Application.DispatchActivityCreated(this, savedInstanceState);

        protected virtual void OnResume() => Application.DispatchActivityResumed(this);

        protected virtual void OnPause() => Application.DispatchActivityPaused(this);

        protected virtual void OnDestroy() => Application.DispatchActivityDestroyed(this);

        protected virtual void OnNewIntent(Intent intent)
        {
        }

        protected virtual void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
        }

        internal void PerformCreate(Bundle savedInstanceState)
        {
            ActivityThread.Attach(this);
            OnCreate(savedInstanceState);
        }

        internal void PerformResume()
        {
            IsResumed = true;
            OnResume();
        }

        internal void PerformPause()
        {
            IsResumed = false;
            OnPause();
        }

        internal void PerformDestroy()
        {
            if (IsDestroyed)
            {
                return;
            }

            IsFinishing = true;
            IsDestroyed = true;
            ActivityThread.Detach(this);
            OnDestroy();
        }

        internal void PerformNewIntent(Intent intent)
        {
            Intent = intent;
            OnNewIntent(intent);
        }

        internal void PerformActivityResult(int requestCode, Result resultCode, Intent data) =>
            OnActivityResult(requestCode, resultCode, data);
    }
}
