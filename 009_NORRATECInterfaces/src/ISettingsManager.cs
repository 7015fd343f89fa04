/*
 * Settable app preferences: introduction-page and tips flags, Google and Facebook app keys, an
 * untyped PnsIdentifier, and a biometric authentication switch.
 */
namespace NORRATEC.Interfaces
{
    public interface ISettingsManager
    {
        bool ShowIntroductionPages { get; set; }

        string GoogleAppKey { get; set; }

        string FacebookAppKey { get; set; }

        bool ShowTips { get; set; }

        object PnsIdentifier { get; set; }

        bool IsBiometricAuthenticationEnabled { get; set; }
    }
}
