/*
 * A user signed in through a social media provider, keeping that provider's access token and app
 * id beside the JWT pair. The class is sealed and maps to UserType.SocialMediaMember.
 */
using NORRATEC.Core.Auth.Abstraction;

namespace NORRATEC.Core.Auth.Users
{
    public sealed class SocialMediaMember : User
    {
        public string SocialMediaAccessToken { get; }

        public int SocialMediaAppId { get; }

        public SocialMediaMember(AuthData authData, string socialMediaAccessToken, int socialMediaAppId) : base(
            authData)
        {
            SocialMediaAccessToken = socialMediaAccessToken;
            SocialMediaAppId = socialMediaAppId;
        }
    }
}
