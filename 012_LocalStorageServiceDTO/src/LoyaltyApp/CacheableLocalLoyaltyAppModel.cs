/*
 * Wraps loyalty app contact-form reasons and promotions as CacheableItem subclasses, each with a
 * LiteDB constructor and a mapping constructor from the matching API model.
 */
using ApiService.DTO.LoyaltyApp;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.LoyaltyApp
{
    public partial class CacheableLocalLoyaltyAppContactFormReasonModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalLoyaltyAppContactFormReasonModel()
        {

        }

        public CacheableLocalLoyaltyAppContactFormReasonModel(LoyaltyAppContactFormReasonModel model)
        {
            Id = model.Id;
            LoyaltyAppId = model.LoyaltyAppId;
            Reason = model.Reason;
        }
    }

    public partial class CacheableLocalLoyaltyAppPromotionModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalLoyaltyAppPromotionModel()
        {

        }

        public CacheableLocalLoyaltyAppPromotionModel(LoyaltyAppPromotionModel model)
        {
            AppId = model.AppId;
            Id = model.Id;
            LastChangeDate = model.LastChangeDate;
            Status = model.Status;
            Text = model.Text;
            Title = model.Title;
            PromotionUrl = model.PromotionUrl;
            Tags = model.Tags;
            PromotionItems = model.PromotionItems;
            // Every promotion built from an API model starts with IsNew true, whatever the source
            // says; the parameterless constructor does not set it, so instances read from storage
            // keep their stored value.
            IsNew = true;
        }
    }
}
