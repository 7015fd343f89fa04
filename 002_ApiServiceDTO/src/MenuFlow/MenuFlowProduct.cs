/*
 * A product as placed on one menu flow page, with its ids, prices, quantity limits, schedule,
 * stock, exclusion state, nutrition and tags.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Tags;

namespace ApiService.DTO.MenuFlow
{
    public class MenuFlowProduct
    {
        public int PageProductIdentifier { get; set; }

        public int MenuFlowId { get; set; }

        /// <summary>
        /// ProductId and Plu are separate long keys; the favourite item models refer to products by
        /// Plu.
        /// </summary>
        public long ProductId { get; set; }

        public int ProductCategoryId { get; set; }

        public IEnumerable<int> ProductFamilyIds { get; set; }

        public int? PriceSetupPriceLevelId { get; set; }

        public string ProductName { get; set; }

        public string ProductDescription { get; set; }

        public decimal? OriginalPrice { get; set; }

        /// <summary>
        /// Price on this page instead of OriginalPrice, when set.
        /// </summary>
        public decimal? OverridenPrice { get; set; }

        /// <summary>
        /// A stored flag only; nothing here applies the page's special pricing.
        /// </summary>
        public bool ExcludeFromSpecialPricing { get; set; }

        public int? LinksToPage { get; set; }

        public int? Quantity { get; set; }

        public int PageNo { get; set; }

        /// <summary>
        /// ScheduleId is nullable and pairs with the list of terminals assigned to that schedule.
        /// </summary>
        public int? ScheduleId { get; set; }

        public IEnumerable<int> TerminalsAssignedToSchedule { get; set; }

        public long Plu { get; set; }

        public bool IsInstruction { get; set; }

        public int DisplayIndex { get; set; }

        public string BackgroundColor { get; set; }

        /// <summary>
        /// Product-level limits, apart from the page's PageMinQuantity and PageMaxQuantity; both
        /// are nullable.
        /// </summary>
        public int? MinimumQuantity { get; set; }

        public int? MaximumQuantity { get; set; }

        public int? KioskAutoAddQty { get; set; }

        /// <summary>
        /// Null when stock is not tracked.
        /// </summary>
        public decimal? StockAmount { get; set; }

        public ProductExclusionState State { get; set; }

        public bool HasIngredients { get; set; }

        public bool HasModifiers { get; set; }

        public decimal? Kilojoules { get; set; }

        /// <summary>
        /// DietaryTags and UniversalTags share the TagModel type but are kept in separate lists.
        /// </summary>
        public IEnumerable<TagModel> DietaryTags { get; set; }

        public IEnumerable<TagModel> UniversalTags { get; set; }

        public int? TemplateMenuFlowDataOnlyId { get; set; }
    }
}
