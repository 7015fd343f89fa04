// Stand-in for Plugin.Fingerprint (CrossFingerprint): the shared biometric authenticator.
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public static class CrossFingerprint
    {
        public static IFingerprint Current { get; } = new DeviceFingerprint();
    }
}
