using ApiService.DTO.LoyaltyApp;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.LoyaltyApp
{
    /// <summary>
    /// Represents LoyaltyApp promotion
    /// </summary>
    public class LocalLoyaltyAppPromotionModel : LoyaltyAppPromotionModel, ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int      LocalStorageId  { get; set; }

        /// <summary>
        /// Last time the product was cached
        /// </summary>
        public DateTime TimeStamp       { get; set; }

        /// <summary>
        /// Promotion is new or not
        /// </summary>
        public bool IsNew { get; set; }

        /// <summary>
        /// Tile image URL for a promo
        /// </summary>
        public string TileImageUrl { get; set; }

        /// <summary>
        /// Hero image URL for a promo
        /// </summary>
        public string HeroImageUrl { get; set; }

        #region constructors
        /// <summary>
        /// Represents LoyaltyApp promotion
        /// </summary>
        public LocalLoyaltyAppPromotionModel()
        { }

        /// <summary>
        /// Represents LoyaltyApp promotion
        /// </summary>
        /// <param name="model">loyaltyApp promotion</param>
        public LocalLoyaltyAppPromotionModel(LoyaltyAppPromotionModel model)
        {
            // Tags and PromotionItems are assigned by reference. IsNew is forced to true on every
            // copy, so recaching a promotion marks it as new again unless the caller then sets the
            // flag back. The image URLs stay null until they are set.
            AppId = model.AppId;
            Id = model.Id;
            LastChangeDate = model.LastChangeDate;
            Status = model.Status;
            Text = model.Text;
            Title = model.Title;
            PromotionUrl = model.PromotionUrl;
            Tags = model.Tags;
            PromotionItems = model.PromotionItems;
            IsNew = true;
        }
        #endregion
    }
}
