/*
 * Outcome of a reward redemption: an optional redemption id, an error code and message, and an
 * optional discount type, amount and percentage.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.Rewards
{
    public class RewardRedemptionResultModel
    {
        public long? RewardRedemptionId { get; set; }
        public RewardRedemptionError Error { get; set; }
        public string ErrorMessage { get; set; }
        public RewardDiscountType? DiscountType { get; set; }
        public decimal? AmountApplied { get; set; }
        public decimal? PercentageApplied { get; set; }
    }
}
