using System.Collections.Generic;

namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppModel
    {
        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Lowest app version allowed on iOS, as a version string such as "1.2.0".
        /// </summary>
        public string MinimumiOSVersion { get; set; }

        public string MinimumDroidVersion { get; set; }

        public LoyaltyAppSettingsModel AppSettings { get; set; }

        public IEnumerable<LoyaltyAppCountryAssignmentModel> CountryAssignments { get; set; }

        public IEnumerable<LoyaltyAppSocialMediaSettingsModel> SocialMediaSettings { get; set; }
    }
}
