/*
 * Three partial classes hold the cached fields of a menu flow, its pages and the products on each
 * page as plain settable properties. These cacheable types do not nest in each other: the flow's
 * Pages and each page's Products hold the API types MenuFlowPage and MenuFlowProduct. Collection
 * properties have no initializer and stay null until assigned.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.Tags;

namespace LocalStorageService.DTO.MenuFlow
{
    /// <summary>
    /// The MenuFlowDetailsModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalMenuFlowDetailsModel
    {
        public int MenuFlowId { get; set; }

        public string MenuFlowName { get; set; }

        /// <summary>
        /// Nullable: null means no override price is stored, which is distinct from an override of
        /// 0.
        /// </summary>
        public decimal? OverridePrice { get; set; }

        public bool IsInPromotion { get; set; }

        public IEnumerable<MenuFlowPage> Pages { get; set; }
    }

    /// <summary>
    /// The MenuFlowPage fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalMenuFlowPageModel
    {
        /// <summary>
        /// Nullable here, while CacheableLocalMenuFlowProductModel.PageNo is a plain int that
        /// defaults to 0.
        /// </summary>
        public int? PageNo { get; set; }

        public string PageName { get; set; }

        public int? PageMinQuantity { get; set; }

        public int? PageMaxQuantity { get; set; }

        /// <summary>
        /// The special price fields, the selection rule and the price change mode and value are
        /// stored separately; nothing here checks them against each other.
        /// </summary>
        public int? SpecialPriceQuantity { get; set; }

        public decimal? SpecialPrice { get; set; }

        public SpecialPriceSelectionRule SpecialPriceSelection { get; set; }

        public PriceChangeMode PriceChangeMode { get; set; }

        public decimal? PriceChangeValue { get; set; }

        public IEnumerable<MenuFlowProduct> Products { get; set; }

        public bool HideFromKiosk { get; set; }
    }

    /// <summary>
    /// The MenuFlowProduct fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalMenuFlowProductModel
    {
        public int PageProductIdentifier { get; set; }

        public long ProductId { get; set; }

        public int ProductCategoryId { get; set; }

        public IEnumerable<int> ProductFamilyIds { get; set; }

        public string ProductName { get; set; }

        public string ProductDescription { get; set; }

        public decimal? OriginalPrice { get; set; }

        public bool ExcludeFromSpecialPricing { get; set; }

        /// <summary>
        /// Nullable page number, null when none is stored.
        /// </summary>
        public int? LinksToPage { get; set; }

        public int? Quantity { get; set; }

        public int PageNo { get; set; }

        public IEnumerable<int> TerminalsAssignedToSchedule { get; set; }

        public long Plu { get; set; }

        public bool IsInstruction { get; set; }

        public int DisplayIndex { get; set; }

        public string BackgroundColor { get; set; }

        /// <summary>
        /// The minimum and maximum quantities are both nullable and are not checked against each
        /// other.
        /// </summary>
        public int? MinimumQuantity { get; set; }

        public int? MaximumQuantity { get; set; }

        public int? KioskAutoAddQty { get; set; }

        public decimal? StockAmount { get; set; }

        public ProductExclusionState State { get; set; }

        public bool HasIngredients { get; set; }

        public bool HasModifiers { get; set; }

        public decimal? Kilojoules { get; set; }

        public IEnumerable<TagModel> DietaryTags { get; set; }

        public IEnumerable<TagModel> UniversalTags { get; set; }
    }
}
