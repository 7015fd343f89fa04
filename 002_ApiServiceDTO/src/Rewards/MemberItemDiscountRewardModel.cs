/*
 * Item-level discount reward that adds a discount type and value.
 */
namespace ApiService.DTO.Rewards
{
    public class MemberItemDiscountRewardModel: MemberBaseRewardModel
    {
        public RewardDiscountType DiscountType { get; set; }
        public decimal DiscountValue { get; set; }
    }
}
