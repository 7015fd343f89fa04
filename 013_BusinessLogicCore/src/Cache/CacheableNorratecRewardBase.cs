/*
 * Holds the reward fields shared by the menu-flow and product reward cache records. Its protected
 * constructor, reached by subclasses through base(...), copies those fields from
 * NorratecRewardBase. Images are kept as strings so the record can be stored.
 */
using System;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Models.Rewards;
using CacheService.Abstraction;

namespace BusinessLogic.Core.Cache
{
    public abstract class CacheableNorratecRewardBase : CacheableItem
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Nullable, unlike IssuedDate, so a cached reward may carry no expiry.
        /// </summary>
        public DateTime? ExpiryDate { get; set; }

        public DateTime IssuedDate { get; set; }

        public string DefaultImage { get; set; }

        public string ForDetailsImage { get; set; }

        public string ForListImage { get; set; }

        public string RedemptionCode { get; set; }

        public RewardRedemptionStatus RedemptionStatus { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        protected CacheableNorratecRewardBase()
        { }

        protected CacheableNorratecRewardBase(NorratecRewardBase rewardBase)
        {
            Id = rewardBase.Id;
            Name = rewardBase.Name;
            Description = rewardBase.Description;
            ExpiryDate = rewardBase.ExpiryDate;
            IssuedDate = rewardBase.IssuedDate;
            RedemptionCode = rewardBase.RedemptionCode;
            RedemptionStatus = rewardBase.RedemptionStatus;
            // A null image stays null because of ?., and any other value is stored as its
            // ToString() text.
            DefaultImage = rewardBase.DefaultImage?.ToString();
            ForDetailsImage = rewardBase.ForDetailsImage?.ToString();
            ForListImage = rewardBase.ForListImage?.ToString();
        }
    }
}
