using ApiService.DTO.MenuFlow;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.MenuFlow
{
    /// <summary>
    /// local store entity representing MenuFlowPage
    /// </summary>
    public class LocalMenuFlowPageModel : MenuFlowPage, ICacheableItem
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
        /// local store entity representing MenuFlowPage
        /// </summary>
        public LocalMenuFlowPageModel()
        { }

        public LocalMenuFlowPageModel(MenuFlowPage model)
        {
            // Each page setting is copied field by field. Products is assigned by reference, so
            // the product list is embedded in this record and is not copied. The local key and
            // cache time are left for the store to set.
            PageNo                  = model.PageNo;
            PageName                = model.PageName;
            PageMinQuantity         = model.PageMinQuantity;
            PageMaxQuantity         = model.PageMaxQuantity;
            SpecialPriceQuantity    = model.SpecialPriceQuantity;
            SpecialPrice            = model.SpecialPrice;
            SpecialPriceSelection   = model.SpecialPriceSelection;
            PriceChangeMode         = model.PriceChangeMode;
            PriceChangeValue        = model.PriceChangeValue;
            Products                = model.Products;
            HideFromKiosk = model.HideFromKiosk;
        }
        #endregion
    }
}
