using ApiService.DTO.OnlineMenu;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.OnlineMenu
{
    /// <summary>
    /// Represents an online menu product
    /// </summary>
    public class LocalOnlineMenuProductResponseModel : OnlineMenuProductResponseModel, ICacheableItem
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
        /// The menu page this product belongs to
        /// </summary>
        public int MenuPageId { get; set; }

        #region constructors
        /// <summary>
        /// Represents an online menu product
        /// </summary>
        public LocalOnlineMenuProductResponseModel()
        { }

        /// <summary>
        /// Represents an online menu product
        /// </summary>
        /// <param name="model">online menu product</param>
        /// <param name="menuPageId">the menu page this product belongs to</param>
        public LocalOnlineMenuProductResponseModel(OnlineMenuProductResponseModel model, int menuPageId)
        {
            // Every scalar field of the server product is copied one by one. MenuPageId comes from
            // the argument and ties the product to its page in the cache. A field added to the
            // base type is lost on caching unless it is added here too.
            DisplayIndex = model.DisplayIndex;
            DisplayName  = model.DisplayName;
            Id           = model.Id;
            MenuFlowId   = model.MenuFlowId;
            MinQty       = model.MinQty;
            MaxQty       = model.MaxQty;
            Plu          = model.Plu;
            Price        = model.Price;
            ProductId    = model.ProductId;
            MenuPageId   = menuPageId;
        }
        #endregion
    }
}
