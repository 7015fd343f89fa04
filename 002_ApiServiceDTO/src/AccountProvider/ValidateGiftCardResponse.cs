/*
 * Result of validating a gift card: its balance and a loyalty tracking count.
 */
namespace ApiService.DTO.AccountProvider
{
    public class ValidateGiftCardResponse
    {
        public decimal Balance { get; set; }

        /// <summary>
        /// Starts at zero when not set.
        /// </summary>
        public int LoyaltyProductProgramTrackingCount { get; set; } = 0;
    }
}
