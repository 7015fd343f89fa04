/*
 * Two partial classes hold, as plain settable properties with no checks or defaults, the
 * contact-form reason and promotion fields kept in the local cache.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.Tags;

namespace LocalStorageService.DTO.LoyaltyApp
{
    /// <summary>
    /// The LoyaltyAppContactFormReasonModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalLoyaltyAppContactFormReasonModel
    {
        public int Id { get; set; }

        public int LoyaltyAppId { get; set; }

        public string Reason { get; set; }
    }

    /// <summary>
    /// The LoyaltyAppPromotionModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalLoyaltyAppPromotionModel
    {
        public int AppId { get; set; }

        public int Id { get; set; }

        /// <summary>
        /// Non-nullable, so a promotion stored without a change date reads as DateTime.MinValue.
        /// </summary>
        public DateTime LastChangeDate { get; set; }

        public LoyaltyAppContentStatusType Status { get; set; }

        public string Text { get; set; }

        public string Title { get; set; }

        public string PromotionUrl { get; set; }

        /// <summary>
        /// No initializer: Tags and PromotionItems stay null until assigned, so readers must allow
        /// for null.
        /// </summary>
        public IEnumerable<TagModel> Tags { get; set; }

        public IEnumerable<LoyaltyAppPromotionItemModel> PromotionItems { get; set; }

        public bool IsNew { get; set; }
    }
}
