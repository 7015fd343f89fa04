/*
 * Supplies a timeout, prompt title and reason strings, and an asynchronous TurnLockoutOnAsync for
 * biometric authentication.
 */
using System;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface IBiometricAuthenticationManagerConfig
    {
        TimeSpan AuthenticationTimeout { get; }
        string AuthenticationPromptTitle { get; }
        string AuthenticationPromptReason { get; }
        Task TurnLockoutOnAsync();
    }
}
