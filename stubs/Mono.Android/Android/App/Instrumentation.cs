// Stand-in for Mono.Android (Android.App.Instrumentation): the host's handle on an activity's
// life-cycle; it makes the calls the Android framework makes on a device. Its static members are
// the host's (or a test's) hand on the phone itself: API level, the app's package, permissions
// and prompt answers, other installed apps, tapping a notification.
using System.Collections.Generic;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android.App
{
    public class Instrumentation
    {
        /// <summary>
        /// The intents handed to other apps (browser, store), with the app that opened each.
        /// </summary>
        public static IReadOnlyList<(string PackageName, Intent Intent)> ExternalIntents => AndroidDevice.GetExternalIntents();

        /// <summary>
        /// The haptic feedback the phone was asked to perform, oldest first.
        /// </summary>
        public static IReadOnlyList<global::Android.Views.FeedbackConstants> HapticFeedbacks => AndroidDevice.GetHapticFeedbacks();

        /// <summary>
        /// The app's activities, bottom first: the last is the screen shown.
        /// </summary>
        public static IReadOnlyList<Activity> Activities => ActivityThread.GetBackStack();

        public void CallActivityOnCreate(Activity activity, Bundle icicle) => ActivityThread.Post(() => activity.PerformCreate(icicle));

        public void CallActivityOnResume(Activity activity) => ActivityThread.Post(activity.PerformResume);

        public void CallActivityOnPause(Activity activity) => ActivityThread.Post(activity.PerformPause);

        public void CallActivityOnDestroy(Activity activity) => ActivityThread.Post(activity.PerformDestroy);

        /// <summary>
        /// Delivers the result of a screen started for a result outside the app (a Play services
        /// sheet) to the activity that started it.
        /// </summary>
        public void CallActivityOnActivityResult(Activity activity, int requestCode, Result resultCode, Intent data) =>
            ActivityThread.Post(() => activity.PerformActivityResult(requestCode, resultCode, data));

        /// <summary>
        /// A fresh phone: Android 14, the app as com.norratec.app 1.0.0 with nothing granted, no
        /// notification shown or pending intent made, no haptic feedback felt, a browser as the only other app, no activities and no web storage.
        /// </summary>
        public static void ResetDevice()
        {
            AndroidDevice.Reset();
            ActivityThread.Clear();
            NotificationManager.Instance.Clear();
            PendingIntent.Clear();
            Android.Webkit.WebStorage.Instance.DeleteAllData();
        }

        public static void SetSdkInt(BuildVersionCodes sdkInt) => AndroidDevice.SdkInt = sdkInt;

        public static void SetAppPackage(string packageName, string versionName) => AndroidDevice.SetAppPackage(packageName, versionName);

        /// <summary>
        /// The permission as the user set it in the device settings.
        /// </summary>
        public static void SetPermission(string permission, Permission state) => AndroidDevice.SetPermission(permission, state);

        /// <summary>
        /// What the user answers at the next prompts for this permission (Denied unless set).
        /// </summary>
        public static void SetPermissionRequestAnswer(string permission, Permission answer) =>
            AndroidDevice.SetPermissionRequestAnswer(permission, answer);

        /// <summary>
        /// Another app on the phone, opening addresses of the given schemes.
        /// </summary>
        public static void InstallApp(string packageName, string versionName, params string[] uriSchemes) =>
            AndroidDevice.InstallApp(packageName, versionName, uriSchemes);

        /// <summary>
        /// The user taps a shown notification: its content intent is sent, and an auto-cancel
        /// notification goes away.
        /// </summary>
        public static void TapNotification(int id) => NotificationManager.Instance.Tap(id);
    }
}
