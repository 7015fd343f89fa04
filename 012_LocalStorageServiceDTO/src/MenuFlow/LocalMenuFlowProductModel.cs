using ApiService.DTO.MenuFlow;
using System;
using LiteDB;
using CacheService.Abstraction;

namespace LocalStorageService.DTO.MenuFlow
{
    /// <summary>
    /// Local store entity representing MenuFlowProduct
    /// </summary>
    public class LocalMenuFlowProductModel : MenuFlowProduct, ICacheableItem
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
        /// Local store entity representing MenuFlowProduct
        /// </summary>
        public LocalMenuFlowProductModel()
        { }

        /// <summary>
        /// Local store entity representing MenuFlowProduct
        /// </summary>
        /// <param name="model">MenuFlowProduct</param>
        public LocalMenuFlowProductModel(MenuFlowProduct model)
        {
            // This is a field-by-field copy of the server product. ProductFamilyIds,
            // TerminalsAssignedToSchedule, DietaryTags and UniversalTags are reference
            // assignments, so they share their instances with the source model and stay null when
            // the source is null. Any field not listed here keeps its default after caching.
            PageProductIdentifier       = model.PageProductIdentifier;
            MenuFlowId                  = model.MenuFlowId;
            ProductId                   = model.ProductId;
            ProductCategoryId           = model.ProductCategoryId;
            ProductFamilyIds            = model.ProductFamilyIds;
            PriceSetupPriceLevelId      = model.PriceSetupPriceLevelId;
            ProductName                 = model.ProductName;
            ProductDescription          = model.ProductDescription;
            OriginalPrice               = model.OriginalPrice;
            OverridenPrice              = model.OverridenPrice;
            ExcludeFromSpecialPricing   = model.ExcludeFromSpecialPricing;
            LinksToPage                 = model.LinksToPage;
            Quantity                    = model.Quantity;
            PageNo                      = model.PageNo;
            ScheduleId                  = model.ScheduleId;
            TerminalsAssignedToSchedule = model.TerminalsAssignedToSchedule;
            Plu                         = model.Plu;
            IsInstruction               = model.IsInstruction;
            DisplayIndex                = model.DisplayIndex;
            BackgroundColor             = model.BackgroundColor;
            MinimumQuantity             = model.MinimumQuantity;
            MaximumQuantity             = model.MaximumQuantity;
            KioskAutoAddQty             = model.KioskAutoAddQty;
            StockAmount                 = model.StockAmount;
            State                       = model.State;
            HasIngredients              = model.HasIngredients;
            HasModifiers                = model.HasModifiers;
            Kilojoules                  = model.Kilojoules;
            DietaryTags                 = model.DietaryTags;
            UniversalTags               = model.UniversalTags;
            TemplateMenuFlowDataOnlyId  = model.TemplateMenuFlowDataOnlyId;
        }
        #endregion
    }
}
