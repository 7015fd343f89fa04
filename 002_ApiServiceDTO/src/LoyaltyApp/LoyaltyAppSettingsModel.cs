/*
 * Per-app settings: currency symbol, an optional default country id, and the online ordering flag.
 */
namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppSettingsModel
    {
        public int LoyaltyAppId { get; set; }

        public string CurrencySymbol { get; set; }

        public int? DefaultCountryId { get; set; }

        public bool IsOnlineOrderingEnabled { get; set; }
    }
}
