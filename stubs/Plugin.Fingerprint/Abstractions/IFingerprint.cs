// Stand-in for Plugin.Fingerprint (Plugin.Fingerprint.Abstractions.IFingerprint): the biometric
// calls the services make.
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.Fingerprint.Abstractions
{
    /// <summary>
    /// Unlike Plugin.Fingerprint's IFingerprint, this one has no IsAvailableAsync, so callers use
    /// GetAvailabilityAsync.
    /// </summary>
    public interface IFingerprint
    {
        Task<FingerprintAvailability> GetAvailabilityAsync(bool allowAlternativeAuthentication = false);

        Task<AuthenticationType> GetAuthenticationTypeAsync();

        Task<FingerprintAuthenticationResult> AuthenticateAsync(AuthenticationRequestConfiguration authRequestConfig, CancellationToken cancellationToken = default);
    }
}
