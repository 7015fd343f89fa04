/*
 * User identified by a social media access token and an integer application id.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;

namespace ApiService.Core.Authentication.Users
{
    public sealed class SocialMediaMember : User
    {
        public string SocialMediaAccessToken { get; }
        public int SocialMediaAppId { get; }

        public SocialMediaMember(
            string socialMediaAccessToken,
            int socialMediaAppId)
        {
            SocialMediaAccessToken = socialMediaAccessToken;
            SocialMediaAppId = socialMediaAppId;
        }
    }
}
