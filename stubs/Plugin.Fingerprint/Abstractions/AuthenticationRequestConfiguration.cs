// Stand-in for Plugin.Fingerprint (Plugin.Fingerprint.Abstractions.AuthenticationRequestConfiguration):
// the texts and options of a biometric prompt.
namespace Plugin.Fingerprint.Abstractions
{
    public class AuthenticationRequestConfiguration
    {
        public AuthenticationRequestConfiguration(string title, string reason)
        {
            Title = title;
            Reason = reason;
        }

        public string Title { get; }

        public string Reason { get; }

        public bool ConfirmationRequired { get; set; } = true;

        public bool AllowAlternativeAuthentication { get; set; }
    }
}
