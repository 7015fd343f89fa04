// Stand-in for Plugin.Fingerprint (Plugin.Fingerprint.Abstractions.FingerprintAuthenticationResult):
// the outcome of a biometric prompt.
namespace Plugin.Fingerprint.Abstractions
{
    public class FingerprintAuthenticationResult
    {
        public FingerprintAuthenticationResult(FingerprintAuthenticationResultStatus status)
        {
            Status = status;
        }

        /// <summary>
        /// This stub's Status is fixed by the constructor and has no ErrorMessage, unlike the
        /// plugin, where both are settable properties.
        /// </summary>
        public FingerprintAuthenticationResultStatus Status { get; }

        public bool Authenticated => Status == FingerprintAuthenticationResultStatus.Succeeded;
    }
}
