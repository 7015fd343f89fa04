// Stand-in for Plugin.Fingerprint (FingerprintImplementation): the device's biometric prompt. This
// machine has no sensor and no user: nothing is enrolled and no passcode is set until the host or a
// test says so (EnrolledType, HasPasscode), and a prompt answers what PromptAnswer holds, cancelled
// unless a test sets it.
using System.Threading;
using System.Threading.Tasks;
using Plugin.Fingerprint.Abstractions;

namespace Plugin.Fingerprint
{
    public class DeviceFingerprint : IFingerprint
    {
        public AuthenticationType EnrolledType { get; set; } = AuthenticationType.None;

        public bool HasPasscode { get; set; }

        public FingerprintAuthenticationResultStatus PromptAnswer { get; set; } = FingerprintAuthenticationResultStatus.Canceled;

        /// <summary>
        /// How many prompts were shown.
        /// </summary>
        public int PromptCount => _promptCount;

        private int _promptCount;

        /// <summary>
        /// Available with an enrolled biometric, or with the passcode when the caller allows it.
        /// </summary>
        public Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false)
        {
            var available = EnrolledType != AuthenticationType.None || (allowAlternativeAuthentication && HasPasscode);
            return Task.FromResult(available ? FingerprintAvailability.Available : FingerprintAvailability.NoFingerprint);
        }

        public Task<AuthenticationType> GetAuthenticationTypeAsync() => Task.FromResult(EnrolledType);

        public async Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default)
        {
            if (await GetAvailabilityAsync(authRequestConfig.AllowAlternativeAuthentication) != FingerprintAvailability.Available)
            {
                return new FingerprintAuthenticationResult(FingerprintAuthenticationResultStatus.NotAvailable);
            }

            Interlocked.Increment(ref _promptCount);
            return new FingerprintAuthenticationResult(cancellationToken.IsCancellationRequested
                ? FingerprintAuthenticationResultStatus.Canceled
                : PromptAnswer);
        }
    }
}
