/*
 * Reports the device's authentication type, turns biometric authentication on or off and prompts
 * for it. AuthenticateBiometricAsync defaults to lockoutIfFail true and respectReuseTimeout false,
 * so callers must opt out explicitly.
 */
using System.Threading.Tasks;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces
{
    public interface IBiometricAuthenticationManager
    {
        Task<DeviceAuthenticationType> GetAuthenticationTypeAsync();
        Task<bool> TryTurnBiometricAuthenticationOnAsync();
        void TurnBiometricAuthenticationOff();
        Task<bool> AuthenticateBiometricAsync(bool lockoutIfFail = true, bool respectReuseTimeout = false);
        Task<bool> IsBiometricAuthenticationEnabledAsync();
    }
}
