// Stand-in for Mono.Android (Android.Content.Context): the app's handle on the phone (its
// package, resources, permissions, starting screens). Platform initialisers (Forms.Init,
// Popup.Init) are given the host's activity.
using Android.App;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public string PackageName => AndroidDevice.PackageName;

        public PackageManager PackageManager => PackageManager.Instance;

        public Resources Resources => Resources.SystemResources;

        /// <summary>
        /// Outside an activity the intent must ask for a new task (from Android 9 on, as here).
        /// </summary>
        public virtual void StartActivity(Intent intent) => ActivityThread.StartActivity(this, intent, -1);

        public Permission CheckSelfPermission(string permission) => AndroidDevice.CheckPermission(permission);
    }
}
