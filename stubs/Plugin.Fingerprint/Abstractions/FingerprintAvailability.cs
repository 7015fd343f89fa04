// Stand-in for Plugin.Fingerprint (Plugin.Fingerprint.Abstractions.FingerprintAvailability):
// whether the device can authenticate the user.
namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAvailability
    {
        Available,
        NoFingerprint
    }
}
