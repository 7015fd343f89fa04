using System;
using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using NORRATEC.Interfaces;

namespace NORRATEC.Start
{
    /// <summary>
    /// A biometric unlock stays good for five minutes; after a failed one the member is signed out
    /// and must log in with the password again.
    /// </summary>
    public sealed class BiometricAuthenticationConfig : IBiometricAuthenticationManagerConfig
    {
        private readonly IAuthManager _authManager;

        public BiometricAuthenticationConfig(IAuthManager authManager)
        {
            _authManager = authManager;
        }

        public TimeSpan AuthenticationTimeout => TimeSpan.FromMinutes(5);

        public string AuthenticationPromptTitle => "Unlock";

        public string AuthenticationPromptReason => "Confirm it is you to open your account.";

        public Task TurnLockoutOnAsync()
        {
            _authManager.ClearLoggedUser();
            return Task.CompletedTask;
        }
    }
}
