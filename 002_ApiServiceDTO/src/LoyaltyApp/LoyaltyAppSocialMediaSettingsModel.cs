/*
 * One social media platform's setting; AppId here is a string, and IsEnabled switches it.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppSocialMediaSettingsModel
    {
        public SocialMediaType SocialMediaType { get; set; }

        public string AppId { get; set; }

        public bool IsEnabled { get; set; }
    }
}
