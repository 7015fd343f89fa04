/*
 * Holds menu flow data from the API at three levels: a flow, its pages and the products on each
 * page. Each level is a CacheableItem subclass with a LiteDB constructor and a mapping
 * constructor. The flow keeps its Pages and each page keeps its Products as the source gave them.
 * The product type also stores MenuFlowId and PageNo, so a product row can be matched to its flow
 * and page.
 */
using ApiService.DTO.MenuFlow;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.MenuFlow
{
    public partial class CacheableLocalMenuFlowDetailsModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMenuFlowDetailsModel()
        {

        }

        public CacheableLocalMenuFlowDetailsModel(MenuFlowDetailsModel model)
        {
            MenuFlowId = model.MenuFlowId;
            MenuFlowName = model.MenuFlowName;
            OverridePrice = model.OverridePrice;
            IsInPromotion = model.IsInPromotion;
            Pages = model.Pages;
        }
    }

    public partial class CacheableLocalMenuFlowPageModel : CacheableItem
    {
        /// <summary>
        /// Not filled by the mapping constructor, so it stays null until a caller or a stored
        /// document sets it.
        /// </summary>
        public int? MenuFowTemplateId { get; set; }

        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMenuFlowPageModel()
        {

        }

        public CacheableLocalMenuFlowPageModel(MenuFlowPage model)
        {
            PageNo = model.PageNo;
            PageName = model.PageName;
            PageMinQuantity = model.PageMinQuantity;
            PageMaxQuantity = model.PageMaxQuantity;
            SpecialPriceQuantity = model.SpecialPriceQuantity;
            SpecialPrice = model.SpecialPrice;
            SpecialPriceSelection = model.SpecialPriceSelection;
            PriceChangeMode = model.PriceChangeMode;
            PriceChangeValue = model.PriceChangeValue;
            Products = model.Products;
            HideFromKiosk = model.HideFromKiosk;
        }
    }

    public partial class CacheableLocalMenuFlowProductModel : CacheableItem
    {
        /// <summary>
        /// Non-nullable with no initializer, so a product built by the parameterless constructor
        /// has MenuFlowId 0 until LiteDB or a caller sets it.
        /// </summary>
        public int MenuFlowId { get; set; }
        /// <summary>
        /// Nullable price kept next to OriginalPrice; the constructor copies the source value, null
        /// included.
        /// </summary>
        public decimal? OverridenPrice { get; set; }
        public long? DefaultSizePlu { get; set; }
        public int? PriceSetupPriceLevelId { get; set; }
        public int? ScheduleId { get; set; }

        public int? TemplateMenuFlowDataOnlyId { get; set; }

        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMenuFlowProductModel()
        {

        }

        /// <summary>
        /// Copies pricing, display, quantity, stock and tag values from MenuFlowProduct; no field
        /// is derived, so OverridenPrice and OriginalPrice stay exactly as the source gave them.
        /// </summary>
        public CacheableLocalMenuFlowProductModel(MenuFlowProduct model)
        {
            PageProductIdentifier = model.PageProductIdentifier;
            MenuFlowId = model.MenuFlowId;
            ProductId = model.ProductId;
            ProductCategoryId = model.ProductCategoryId;
            ProductFamilyIds = model.ProductFamilyIds;
            PriceSetupPriceLevelId = model.PriceSetupPriceLevelId;
            ProductName = model.ProductName;
            ProductDescription = model.ProductDescription;
            OriginalPrice = model.OriginalPrice;
            OverridenPrice = model.OverridenPrice;
            ExcludeFromSpecialPricing = model.ExcludeFromSpecialPricing;
            LinksToPage = model.LinksToPage;
            Quantity = model.Quantity;
            PageNo = model.PageNo;
            ScheduleId = model.ScheduleId;
            TerminalsAssignedToSchedule = model.TerminalsAssignedToSchedule;
            Plu = model.Plu;
            IsInstruction = model.IsInstruction;
            DisplayIndex = model.DisplayIndex;
            BackgroundColor = model.BackgroundColor;
            MinimumQuantity = model.MinimumQuantity;
            MaximumQuantity = model.MaximumQuantity;
            KioskAutoAddQty = model.KioskAutoAddQty;
            StockAmount = model.StockAmount;
            State = model.State;
            HasIngredients = model.HasIngredients;
            HasModifiers = model.HasModifiers;
            Kilojoules = model.Kilojoules;
            DietaryTags = model.DietaryTags;
            UniversalTags = model.UniversalTags;

            // TemplateMenuFlowDataOnlyId is set last, apart from the others, and like them takes
            // the source value, null included.
            TemplateMenuFlowDataOnlyId = model.TemplateMenuFlowDataOnlyId;
        }
    }
}
