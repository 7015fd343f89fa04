// Stand-in for Mono.Android: the state of the phone the app runs on, which on a device the OS
// keeps (API level, the app's package, granted permissions, the user's answers at permission
// prompts, the other installed apps, the haptic feedback it was asked for). The host or a test changes it
// through Android.App.Instrumentation.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace Android
{
    internal static class AndroidDevice
    {
        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<string, Permission> PermissionStates = new Dictionary<string, Permission>();
        private static readonly Dictionary<string, Permission> RequestAnswers = new Dictionary<string, Permission>();
        private static readonly List<InstalledApp> InstalledApps = new List<InstalledApp>();
        private static readonly List<(string PackageName, Intent Intent)> ExternalIntents = new List<(string, Intent)>();
        private static readonly List<Views.FeedbackConstants> HapticFeedbacks = new List<Views.FeedbackConstants>();

        static AndroidDevice()
        {
            Reset();
        }

        public static BuildVersionCodes SdkInt { get; set; }

        public static string PackageName { get; private set; }

        public static string VersionName { get; private set; }

        /// <summary>
        /// A fresh phone: Android 14, the app installed as com.norratec.app 1.0.0 and nothing
        /// granted, a browser as the only other app.
        /// </summary>
        public static void Reset()
        {
            lock (SyncRoot)
            {
                SdkInt = (BuildVersionCodes)34;
                PackageName = "com.norratec.app";
                VersionName = "1.0.0";
                PermissionStates.Clear();
                RequestAnswers.Clear();
                InstalledApps.Clear();
                InstalledApps.Add(new InstalledApp("com.android.chrome", null, new[] { "http", "https" }));
                ExternalIntents.Clear();
                HapticFeedbacks.Clear();
            }
        }

        public static void SetAppPackage(string packageName, string versionName)
        {
            lock (SyncRoot)
            {
                PackageName = packageName;
                VersionName = versionName;
            }
        }

        public static void InstallApp(string packageName, string versionName, string[] uriSchemes)
        {
            lock (SyncRoot)
            {
                InstalledApps.RemoveAll(a => a.PackageName == packageName);
                InstalledApps.Add(new InstalledApp(packageName, versionName, uriSchemes ?? Array.Empty<string>()));
            }
        }

        public static PackageInfo GetPackageInfo(string packageName)
        {
            lock (SyncRoot)
            {
                if (packageName == PackageName)
                {
                    return new PackageInfo(VersionName);
                }

                var app = InstalledApps.FirstOrDefault(a => a.PackageName == packageName);
                if (app == null)
                {
                    throw new PackageManager.NameNotFoundException(packageName);
                }

                return new PackageInfo(app.VersionName);
            }
        }

        /// <summary>
        /// The other app that opens the intent's address: the one the intent names, else the
        /// first that handles the scheme; null when none does.
        /// </summary>
        public static string HandOver(Intent intent)
        {
            lock (SyncRoot)
            {
                var scheme = intent.Data?.Scheme;
                var app = InstalledApps.FirstOrDefault(a =>
                    (intent.Package == null || a.PackageName == intent.Package) &&
                    scheme != null && a.UriSchemes.Contains(scheme, StringComparer.OrdinalIgnoreCase));
                if (app == null)
                {
                    return null;
                }

                ExternalIntents.Add((app.PackageName, intent));
                return app.PackageName;
            }
        }

        public static IReadOnlyList<(string PackageName, Intent Intent)> GetExternalIntents()
        {
            lock (SyncRoot)
            {
                return ExternalIntents.ToList();
            }
        }

        public static void PerformHapticFeedback(Views.FeedbackConstants feedbackConstant)
        {
            lock (SyncRoot)
            {
                HapticFeedbacks.Add(feedbackConstant);
            }
        }

        public static IReadOnlyList<Views.FeedbackConstants> GetHapticFeedbacks()
        {
            lock (SyncRoot)
            {
                return HapticFeedbacks.ToList();
            }
        }

        public static Permission CheckPermission(string permission)
        {
            lock (SyncRoot)
            {
                return PermissionStates.TryGetValue(permission, out var state) ? state : Permission.Denied;
            }
        }

        public static void SetPermission(string permission, Permission state)
        {
            lock (SyncRoot)
            {
                PermissionStates[permission] = state;
            }
        }

        public static void SetPermissionRequestAnswer(string permission, Permission answer)
        {
            lock (SyncRoot)
            {
                RequestAnswers[permission] = answer;
            }
        }

        /// <summary>
        /// The system prompt: a granted permission is not asked again; otherwise the user's answer
        /// (Denied unless the host or a test set one) becomes the permission's state.
        /// </summary>
        public static Permission AskPermission(string permission)
        {
            lock (SyncRoot)
            {
                if (PermissionStates.TryGetValue(permission, out var state) && state == Permission.Granted)
                {
                    return state;
                }

                state = RequestAnswers.TryGetValue(permission, out var answer) ? answer : Permission.Denied;
                PermissionStates[permission] = state;
                return state;
            }
        }

        /// <summary>
        /// From Android 13 the app may notify only with the POST_NOTIFICATIONS permission.
        /// </summary>
        public static bool AreNotificationsEnabled() =>
            (int)SdkInt < 33 || CheckPermission(Manifest.Permission.PostNotifications) == Permission.Granted;

        private sealed class InstalledApp
        {
            public InstalledApp(string packageName, string versionName, string[] uriSchemes)
            {
                PackageName = packageName;
                VersionName = versionName;
                UriSchemes = uriSchemes;
            }

            public string PackageName { get; }

            public string VersionName { get; }

            public string[] UriSchemes { get; }
        }
    }
}
