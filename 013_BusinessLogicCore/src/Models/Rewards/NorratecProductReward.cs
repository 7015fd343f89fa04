/*
 * Product reward that also serves as a cart item through INorratecCartItem. TotalPrice and
 * IsFavorite are never assigned, so they stay 0 and false. Quantity starts at 1 and can be
 * changed. Product is null until a caller sets it after construction. Both constructors copy only
 * the PLU and product id and leave the remaining reward data to the base.
 */
using ApiService.DTO.Rewards;
using Cart.Interfaces;
using BusinessLogic.Core.Interfaces;
using BusinessLogic.Core.Models.Product;
using BusinessLogic.Core.Cache;

namespace BusinessLogic.Core.Models.Rewards
{
    public class NorratecProductReward : NorratecRewardBase, INorratecCartItem
    {
        /// <summary>
        /// Fixed to RewardProduct, so the reward is never confused with an ordinary product item.
        /// </summary>
        public NorratecCartItemType Type { get; } = NorratecCartItemType.RewardProduct;

        public long Plu { get; }

        public long ProductId { get; }

        /// <summary>
        ///     Rewards Product are free
        /// </summary>
        public decimal TotalPrice { get; }

        /// <summary>
        /// A plain settable property, so changes raise no notification.
        /// </summary>
        public int Quantity { get; set; } = 1;

        public bool IsFavorite { get; }

        /// <summary>
        ///     The actual Product retrieved from the Rewards Service
        /// </summary>
        public NorratecProduct Product { get; set; }

        public NorratecProductReward(MemberProductRewardModel memberProductRewardModel)
            : base(memberProductRewardModel)
        {
            Plu = memberProductRewardModel.Plu;

            ProductId = memberProductRewardModel.ProductId;
        }

        public NorratecProductReward(CacheableNorratecProductReward cacheableNorratecProductReward)
            : base(cacheableNorratecProductReward)
        {
            // The cached form yields the same PLU and product id as the API model.
            Plu = cacheableNorratecProductReward.Plu;

            ProductId = cacheableNorratecProductReward.ProductId;
        }
    }
}
