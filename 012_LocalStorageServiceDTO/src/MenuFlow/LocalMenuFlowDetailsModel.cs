using ApiService.DTO.MenuFlow;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.MenuFlow
{
    /// <summary>
    /// Local store entity representing MenuFlowDetails
    /// </summary>
    public class LocalMenuFlowDetailsModel : MenuFlowDetailsModel, ICacheableItem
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
        /// Local store entity representing MenuFlowDetails
        /// </summary>
        public LocalMenuFlowDetailsModel()
        { }

        /// <summary>
        /// Builds the cached record from a server menu flow. Pages is assigned by reference, so the
        /// nested pages are stored inside this record and share their instances with the source
        /// model.
        /// </summary>
        public LocalMenuFlowDetailsModel(MenuFlowDetailsModel model)
        {
            MenuFlowId      = model.MenuFlowId;
            MenuFlowName    = model.MenuFlowName;
            OverridePrice   = model.OverridePrice;
            IsInPromotion   = model.IsInPromotion;
            Pages           = model.Pages;
        }
        #endregion
    }
}
