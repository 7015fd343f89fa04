/*
 * Menu-flow reward that also serves as a cart item through INorratecCartItem. TotalPrice and
 * IsFavorite are never assigned, so they stay 0 and false. Quantity starts at 1 and can be
 * changed. MenuFlow is null until a caller sets it after construction. Both constructors copy only
 * MenuFlowId and leave the remaining reward data to the base.
 */
using ApiService.DTO.Rewards;
using Cart.Interfaces;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Cache;

namespace BusinessLogic.Core.Models.Rewards
{
    public class NorratecMenuFlowReward : NorratecRewardBase, INorratecCartItem
    {
        /// <summary>
        /// Fixed to RewardMenuFlow, so the reward is never confused with an ordinary menu flow
        /// item.
        /// </summary>
        public NorratecCartItemType Type { get; } = NorratecCartItemType.RewardMenuFlow;

        public int MenuFlowId { get; }

        /// <summary>
        ///     Reward MenuFlows are free
        /// </summary>
        public decimal TotalPrice { get; }

        /// <summary>
        /// A plain settable property, so changes raise no notification.
        /// </summary>
        public int Quantity { get; set; } = 1;

        public bool IsFavorite { get; }

        /// <summary>
        ///     The actual MenuFlow retrieved from the Rewards Service
        /// </summary>
        public NorratecMenuFlow MenuFlow { get; set; }

        public NorratecMenuFlowReward(MemberMenuFlowRewardModel memberMenuFlowRewardModel)
            : base(memberMenuFlowRewardModel)
        {
            MenuFlowId = memberMenuFlowRewardModel.MenuFlowId;
        }

        public NorratecMenuFlowReward(CacheableNorratecMenuFlowReward cacheableNorratecMenuFlowReward)
            : base(cacheableNorratecMenuFlowReward)
        {
            // The cached form yields the same MenuFlowId as the API model.
            MenuFlowId = cacheableNorratecMenuFlowReward.MenuFlowId;
        }
    }
}
