using ApiService.DTO.Member;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.Member
{
    /// <summary>
    /// Local member's free product
    /// </summary>
    public class LocalMemberFreeProductModel : MemberFreeProductModel, ICacheableItem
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
        /// Product is new or not
        /// </summary>
        public virtual bool IsNew { get; set; }

        /// <summary>
        /// if product is available
        /// </summary>
        public bool IsAvailable { get; set; }

        /// <summary>
        /// Tile image URL for a product
        /// </summary>
        public string TileImageUrl { get; set; }

        /// <summary>
        /// Hero image URL for a product
        /// </summary>
        public string HeroImageUrl { get; set; }

        #region constructors

        /// <summary>
        /// Local member's free product
        /// </summary>
        public LocalMemberFreeProductModel() { }

        /// <summary>
        /// Local member's free product
        /// </summary>
        /// <param name="model">member free product</param>
        public LocalMemberFreeProductModel(MemberFreeProductModel model)
        {
            // Only the server fields are copied. IsNew, IsAvailable, TileImageUrl and HeroImageUrl
            // are local-only, so they keep their defaults (false and null) until the caller sets
            // them. ProductTags is assigned by reference, so it shares its instance with the
            // source model.
            FreeProductId   = model.FreeProductId;
            IsBirthDayProduct = model.IsBirthDayProduct;
            MemberId        = model.MemberId;
            ProductId       = model.ProductId;
            POSDisplay      = model.POSDisplay;
            ExpiryDate      = model.ExpiryDate;
            ProductDescription = model.ProductDescription;
            ProductTags     = model.ProductTags;
        }
        #endregion
    }
}
