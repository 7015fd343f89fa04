/*
 * Caches a product reward, adding Plu and ProductId on top of the shared fields that the base
 * constructor copies from the same reward model.
 */
using System;
using BusinessLogic.Core.Models.Rewards;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecProductReward : CacheableNorratecRewardBase
    {
        public long Plu { get; set; }

        public long ProductId { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecProductReward()
        { }

        public CacheableNorratecProductReward(NorratecProductReward norratecProductReward)
            : base(norratecProductReward)
        {
            Plu = norratecProductReward.Plu;
            ProductId = norratecProductReward.ProductId;
        }
    }
}
