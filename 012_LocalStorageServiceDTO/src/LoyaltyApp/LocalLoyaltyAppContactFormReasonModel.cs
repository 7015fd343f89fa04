using ApiService.DTO.LoyaltyApp;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.LoyaltyApp
{
    /// <summary>
    /// Represents LoyaltyApp Contact Form Reason
    /// </summary>
    public class LocalLoyaltyAppContactFormReasonModel : LoyaltyAppContactFormReasonModel, ICacheableItem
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

        #region constructors
        /// <summary>
        /// Represents LoyaltyApp Contact Form Reason
        /// </summary>
        public LocalLoyaltyAppContactFormReasonModel()
        { }

        /// <summary>
        /// Represents LoyaltyApp Contact Form Reason
        /// </summary>
        /// <param name="model">loyaltyAppContactForm</param>
        public LocalLoyaltyAppContactFormReasonModel(LoyaltyAppContactFormReasonModel model)
        {
            // Copies the three server fields. The local key is separate from Id, so several
            // records could share the same Id unless the store or caller prevents it.
            Id = model.Id;
            LoyaltyAppId = model.LoyaltyAppId;
            Reason = model.Reason;
        }
        #endregion
    }
}
