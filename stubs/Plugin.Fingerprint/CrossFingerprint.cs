// Stand-in for Plugin.Fingerprint (CrossFingerprint): the shared biometric authenticator, and on
// Android the resolver of the activity its prompt shows over.
using System;
using Android.App;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new DeviceFingerprint();

        /// <summary>
        /// Android: how the prompt finds the activity to show over.
        /// </summary>
        public static Func<Activity> CurrentActivityResolver { get; private set; }

        public static void SetCurrentActivityResolver(Func<Activity> resolver) => CurrentActivityResolver = resolver;
    }
}
