/*
 * Discount reward that adds a discount type and value to the base reward data. One constructor
 * builds it from the API member sale discount model and the other from its cacheable form. Both
 * pass the source to the base and copy the same two fields, so a reward restored from cache
 * carries the same discount data as one from the API.
 */
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Cache;

namespace BusinessLogic.Core.Models.Rewards
{
    public class NorratecDiscountReward : NorratecRewardBase
    {
        public RewardDiscountType DiscountType { get; }

        public decimal DiscountValue { get; }

        public NorratecDiscountReward(MemberSaleDiscountRewardModel memberSaleDiscountRewardModel)
            : base(memberSaleDiscountRewardModel)
        {
            DiscountType = memberSaleDiscountRewardModel.DiscountType;

            DiscountValue = memberSaleDiscountRewardModel.DiscountValue;
        }

        public NorratecDiscountReward(CacheableNorratecDiscountReward cacheableNorratecDiscountReward)
            : base(cacheableNorratecDiscountReward)
        {
            DiscountType = cacheableNorratecDiscountReward.DiscountType;

            DiscountValue = cacheableNorratecDiscountReward.DiscountValue;
        }
    }
}
