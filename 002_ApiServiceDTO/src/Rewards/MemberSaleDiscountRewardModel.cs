/*
 * Sale-level discount reward that adds a discount type and value.
 */
namespace ApiService.DTO.Rewards
{
    public class MemberSaleDiscountRewardModel: MemberBaseRewardModel
    {
        public RewardDiscountType DiscountType { get; set; }
        public decimal DiscountValue { get; set; }
    }
}
