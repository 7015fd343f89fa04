/*
 * Caches a reward tied to a menu flow. The base constructor copies the shared reward fields, and
 * this type adds only MenuFlowId.
 */
using System;
using BusinessLogic.Core.Models.Rewards;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecMenuFlowReward : CacheableNorratecRewardBase
    {
        public int MenuFlowId { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecMenuFlowReward()
        { }

        /// <summary>
        /// The base call runs first and fills the shared fields before MenuFlowId is set.
        /// </summary>
        public CacheableNorratecMenuFlowReward(NorratecMenuFlowReward norratecMenuFlowReward)
            : base(norratecMenuFlowReward)
        {
            MenuFlowId = norratecMenuFlowReward.MenuFlowId;
        }
    }
}
