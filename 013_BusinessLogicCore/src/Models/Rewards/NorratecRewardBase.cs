/*
 * Holds the fields common to a member's reward: id, customer-facing name and description, issue
 * and expiry dates, redemption code and status, and three image links. Derived classes call one of
 * two protected constructors, one reading the API reward model and one reading the cached form, so
 * both sources fill the same properties. Images come from a typed image list in the API model and
 * from stored strings in the cache model.
 */
using System;

using ApiService.DTO.Enums;
using ApiService.DTO.Rewards;

using BusinessLogic.Core.Cache;

using NORRATEC.Extensions;

namespace BusinessLogic.Core.Models.Rewards
{
    public abstract class NorratecRewardBase
    {
        // Core details
        public string Id { get; }
        public string Name { get; }
        public string Description { get; }

        // Expiry details
        public DateTime? ExpiryDate { get; }
        public DateTime IssuedDate { get; }
        /// <summary>
        /// A reward with no expiry date has not expired; the check compares against the current
        /// time in UTC.
        /// </summary>
        public bool IsExpired => ExpiryDate < DateTime.Now.ToUniversalTime();
        
        // Redemption details
        public string RedemptionCode { get; }
        public RewardRedemptionStatus RedemptionStatus { get; }

        // Images
        public Uri DefaultImage { get; }
        public Uri ForDetailsImage { get; }
        public Uri ForListImage { get; }

        protected NorratecRewardBase(MemberBaseRewardModel memberBaseRewardModel)
        {
            // Core details
            Id = memberBaseRewardModel.RewardId;
            Name = memberBaseRewardModel.CustomerFriendlyName;
            Description = memberBaseRewardModel.CustomerFriendlyDescription;

            // Expiry details
            ExpiryDate = memberBaseRewardModel.ExpiryDate;
            IssuedDate = memberBaseRewardModel.IssuedDate;
            
            // Redemption details
            RedemptionCode = memberBaseRewardModel.RedemptionCode;
            RedemptionStatus = memberBaseRewardModel.RedemptionStatus;

            // Images
            DefaultImage = memberBaseRewardModel.Images?.Find(image => image.ImageType == ImageType.Default)?.ImageUrl;
            ForDetailsImage = memberBaseRewardModel.Images?.Find(image => image.ImageType == ImageType.DetailsScreen)?.ImageUrl;
            ForListImage = memberBaseRewardModel.Images?.Find(image => image.ImageType == ImageType.ListScreen)?.ImageUrl;
        }

        protected NorratecRewardBase(CacheableNorratecRewardBase cacheableTaskAppOloReward)
        {
            // Core details
            Id = cacheableTaskAppOloReward.Id;
            Name = cacheableTaskAppOloReward.Name;
            Description = cacheableTaskAppOloReward.Description;

            // Expiry details
            ExpiryDate = cacheableTaskAppOloReward.ExpiryDate;
            IssuedDate = cacheableTaskAppOloReward.IssuedDate;

            // Redemption details
            RedemptionCode = cacheableTaskAppOloReward.RedemptionCode;
            RedemptionStatus = cacheableTaskAppOloReward.RedemptionStatus;

            // Images
            DefaultImage = cacheableTaskAppOloReward.DefaultImage?.ToUri(UriKind.Absolute);
            ForDetailsImage = cacheableTaskAppOloReward.ForDetailsImage?.ToUri(UriKind.Absolute);
            ForListImage = cacheableTaskAppOloReward.ForListImage?.ToUri(UriKind.Absolute);
        }
    }
}
