// Stand-in for Plugin.Fingerprint (Plugin.Fingerprint.Abstractions.AuthenticationType): the
// biometric the device has enrolled.
namespace Plugin.Fingerprint.Abstractions
{
    public enum AuthenticationType
    {
        None,
        Fingerprint,
        Face
    }
}
