// Stand-in for Plugin.Fingerprint (Plugin.Fingerprint.Abstractions.FingerprintAuthenticationResultStatus):
// how a biometric prompt ended.
namespace Plugin.Fingerprint.Abstractions
{
    public enum FingerprintAuthenticationResultStatus
    {
        Succeeded,
        Failed,
        Canceled,
        NotAvailable
    }
}
