/*
 * Groups a member's rewards into four lists by kind; each list starts empty, so it is non-null
 * unless a setter assigns null.
 */
using System.Collections.Generic;

namespace ApiService.DTO.Rewards
{
    public class GetMemberRewardsResponseModel
    {
        public List<MemberItemDiscountRewardModel> ItemDiscountRewards { get; set; } = new List<MemberItemDiscountRewardModel>();
        
        public List<MemberSaleDiscountRewardModel> SaleDiscountRewards { get; set; } = new List<MemberSaleDiscountRewardModel>();
        
        public List<MemberMenuFlowRewardModel> MenuFlowRewards { get; set; } = new List<MemberMenuFlowRewardModel>();
        
        public List<MemberProductRewardModel> ProductRewards { get; set; } = new List<MemberProductRewardModel>();
    }
}
