/*
 * Copies a discount reward into a cacheable form by adding its discount type and value to the
 * fields the base constructor copies. The parameterless constructor leaves both at their defaults
 * and exists only so the serializer can rebuild instances.
 */
using ApiService.DTO.Enums;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecDiscountReward : CacheableNorratecRewardBase
    {
        public RewardDiscountType DiscountType { get; set; }
        public decimal DiscountValue { get; set; }

        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecDiscountReward()
        {
        }

        public CacheableNorratecDiscountReward(NorratecDiscountReward norratecDiscountReward) : base(norratecDiscountReward)
        {
            DiscountType  = norratecDiscountReward.DiscountType;
            DiscountValue = norratecDiscountReward.DiscountValue;
        }
    }
}
