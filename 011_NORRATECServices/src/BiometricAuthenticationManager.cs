/*
 * Wraps Plugin.Fingerprint to detect the device's authentication capability, keep the persisted
 * enabled flag in ISettingsManager, and run authentication prompts. All prompting goes through
 * AuthenticateBiometricInternalAsync. It can skip the prompt inside a reuse window, records the
 * time of each success, runs the plugin call on the main thread, and publishes each prompted
 * result to BiometricAuthenticationFinishedSubject. AuthenticateBiometricAsync adds a
 * fire-and-forget lockout through the config after a failed attempt. Enabling requires a capable
 * device and a successful prompt, while disabling only clears the flag.
 */
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Services.Subjects;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using System;
using System.Threading.Tasks;

namespace NORRATEC.Services
{
    public sealed class BiometricAuthenticationManager : IBiometricAuthenticationManager
    {
        readonly IBiometricAuthenticationManagerConfig _biometricAuthenticationManagerConfig;
        readonly ISettingsManager _settingsManager;
        readonly AsyncHelper _asyncHelper;
        readonly INorratecDispatcher _dispatcher;
        readonly BiometricAuthenticationFinishedSubject _authenticationFinishedSubject;

        /// <summary>
        /// Holds DateTime.MinValue until the first success, so the reuse window check fails before
        /// any authentication has succeeded.
        /// </summary>
        DateTime _lastBiometricAuthenticationTimeStamp;

        public BiometricAuthenticationManager(ISettingsManager settingsManager,
                                              IBiometricAuthenticationManagerConfig biometricAuthenticationManagerConfig,
                                              BiometricAuthenticationFinishedSubject authenticationFinishedSubject,
                                              AsyncHelper asyncHelper,
                                              INorratecDispatcher dispatcher)
        {
            _settingsManager = settingsManager;
            _biometricAuthenticationManagerConfig = biometricAuthenticationManagerConfig;
            _authenticationFinishedSubject = authenticationFinishedSubject;
            _asyncHelper = asyncHelper;
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// First checks availability with the argument false and maps Face or Fingerprint. If
        /// nothing is available, or the type is neither of those, a second check with true decides
        /// between Password and Unavailable.
        /// </summary>
        public async Task<DeviceAuthenticationType> GetAuthenticationTypeAsync()
        {
            var availability = await CrossFingerprint.Current.GetAvailabilityAsync(false);
            if (availability == FingerprintAvailability.Available)
            {
                var authType = await CrossFingerprint.Current.GetAuthenticationTypeAsync();
                if (authType == Plugin.Fingerprint.Abstractions.AuthenticationType.Face)
                {
                    return DeviceAuthenticationType.Face;
                }

                if (authType == Plugin.Fingerprint.Abstractions.AuthenticationType.Fingerprint)
                {
                    return DeviceAuthenticationType.Fingerprint;
                }
            }

            availability = await CrossFingerprint.Current.GetAvailabilityAsync(true);
            return availability == FingerprintAvailability.Available ? DeviceAuthenticationType.Password : DeviceAuthenticationType.Unavailable;
        }

        /// <summary>
        /// If the flag is already on, returns true without prompting. Otherwise the device must be
        /// capable and a fresh prompt, ignoring the reuse window, must succeed; a failed prompt
        /// stores false.
        /// </summary>
        public async Task<bool> TryTurnBiometricAuthenticationOnAsync()
        {
            if (_settingsManager.IsBiometricAuthenticationEnabled)
            {
                return _settingsManager.IsBiometricAuthenticationEnabled;
            }

            var deviceAuthenticationType = await GetAuthenticationTypeAsync();
            if (deviceAuthenticationType == DeviceAuthenticationType.Unavailable)
            {
                return false;
            }

            _settingsManager.IsBiometricAuthenticationEnabled = await AuthenticateBiometricInternalAsync(false);

            return _settingsManager.IsBiometricAuthenticationEnabled;
        }

        public void TurnBiometricAuthenticationOff()
        {
            // Skips the settings write when the flag is already off.
            if (!_settingsManager.IsBiometricAuthenticationEnabled)
            {
                return;
            }

            _settingsManager.IsBiometricAuthenticationEnabled = false;
        }

        /// <summary>
        /// Returns false without prompting or locking out when the feature is off or the device has
        /// lost capability. Lockout only follows an actual failed prompt.
        /// </summary>
        public async Task<bool> AuthenticateBiometricAsync(bool lockoutIfFail = true, bool respectReuseTimeout = false)
        {
            if (!await IsBiometricAuthenticationEnabledAsync())
            {
                return false;
            }

            var result = await AuthenticateBiometricInternalAsync(respectReuseTimeout);

            if (lockoutIfFail && !result)
            {
                // Not awaited, so the false result returns without waiting for the lockout to
                // finish.
                _asyncHelper.FireTaskAndForget(async () => await _biometricAuthenticationManagerConfig.TurnLockoutOnAsync(), AsyncMode.UnawaitedButCaptured);
            }

            return result;
        }

        public async Task<bool> IsBiometricAuthenticationEnabledAsync()
        {
            var result = _settingsManager.IsBiometricAuthenticationEnabled;
            if (result)
            {
                var deviceAuthenticationType = await GetAuthenticationTypeAsync();
                result = deviceAuthenticationType != DeviceAuthenticationType.Unavailable;
            }

            return result;
        }

        async Task<bool> AuthenticateBiometricInternalAsync(bool respectReuseTimeout)
        {
            // Example: with a 5 minute timeout and a success 3 minutes ago, this returns true with
            // no prompt. The timestamp is not refreshed and the subject gets no notification.
            if (respectReuseTimeout && DateTime.UtcNow - _lastBiometricAuthenticationTimeStamp <= _biometricAuthenticationManagerConfig.AuthenticationTimeout)
            {
                return true;
            }

            // AllowAlternativeAuthentication lets the user fall back to a non-biometric credential
            // inside the same prompt.
            var request = new AuthenticationRequestConfiguration(_biometricAuthenticationManagerConfig.AuthenticationPromptTitle, _biometricAuthenticationManagerConfig.AuthenticationPromptReason)
            {
                ConfirmationRequired = false,
                AllowAlternativeAuthentication = true
            };

            // The plugin prompt is dispatched to the main thread, so callers may invoke this from
            // a background thread.
            var result = await _dispatcher.InvokeOnMainThreadAsync(async () => await CrossFingerprint.Current.AuthenticateAsync(request));

            if (result.Authenticated)
            {
                _lastBiometricAuthenticationTimeStamp = DateTime.UtcNow;
            }

            // Subscribers receive every prompted result, failures as well as successes.
            _authenticationFinishedSubject.OnNext(result);

            return result.Authenticated;
        }
    }
}
