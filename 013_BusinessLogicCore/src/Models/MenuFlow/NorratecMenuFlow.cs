/*
 * Abstract cart item for a menu flow that combines menu flow details with online menu item data
 * and exposes price, completion, dietary tags and ordered pages. The public constructor sorts the
 * source pages and has the subclass build each one through CreatePage with a 1-based order number.
 * The protected constructor takes pages that are already built. Both constructors end by
 * recalculating the total from the flow's own price plus every page's total.
 */
using ApiService.DTO.Dietary;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using Cart.Interfaces;
using NORRATEC.Extensions.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Models.MenuFlow
{
    public abstract class NorratecMenuFlow : NorratecCartItem
    {
        protected readonly MenuFlowDetailsModel _originalMenuFlowDetailsModel;
        protected readonly NorratecOnlineMenuItemModel _originalOnlineMenuItemModel;

        private string _specialInstructions;
        private NorratecFavoriteMenuFlow _favoriteMenuFlow;

        public int Id => _originalMenuFlowDetailsModel.MenuFlowId;
        public int? BrandId => _originalOnlineMenuItemModel.BrandId;
        public decimal? Kilojoules => _originalOnlineMenuItemModel.Kilojoules;
        /// <summary>
        /// A missing override price counts as 0, so the total then comes only from the pages.
        /// </summary>
        public decimal Price => _originalMenuFlowDetailsModel.OverridePrice.GetValueOrDefault();
        /// <summary>
        /// True when Pages is empty, because All returns true for an empty sequence.
        /// </summary>
        public bool IsCompleted => Pages.All(page => page.IsCompleted);
        public IReadOnlyList<DietaryTag> DietaryTags => _originalOnlineMenuItemModel.DietaryTags.ToReadOnlyList();
        public IReadOnlyList<NorratecMenuFlowPageModel> VisiblePages => Pages?.Where(page => !page.HideFromKiosk).ToReadOnlyList();
        public IReadOnlyList<NorratecMenuFlowPageModel> Pages { get; }
        public ProductExclusionState AvailabilityState { get; }
        public string SpecialInstructions
        {
            get => _specialInstructions;
            set => SetProperty(ref _specialInstructions, value);
        }

        public NorratecFavoriteMenuFlow FavoriteMenuFlow
        {
            get => _favoriteMenuFlow;
            // The callback keeps IsFavorite in line with whether a favourite is attached.
            set => SetProperty(ref _favoriteMenuFlow, value, () => IsFavorite = value != null);
        }

        public NorratecMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel, NorratecOnlineMenuItemModel originalOnlineMenuItemModel) 
            : base(NorratecCartItemType.MenuFlow, originalOnlineMenuItemModel.ProductName, originalOnlineMenuItemModel.Description)
        {
            _originalMenuFlowDetailsModel = originalMenuFlowDetailsModel;
            _originalOnlineMenuItemModel = originalOnlineMenuItemModel;

            AvailabilityState = originalOnlineMenuItemModel.AvailabilityState;

            // Visible pages come first, then within each group pages with a minimum quantity above
            // 0, then page number; for example, visible page 3 with minimum 2 gets order id 1,
            // visible page 2 with no minimum gets 2, and hidden page 1 gets 3.
            Pages = originalMenuFlowDetailsModel.Pages?
                .OrderBy(page => page.HideFromKiosk)
                .ThenByDescending(page => page.PageMinQuantity.GetValueOrDefault() > 0)
                .ThenBy(page => page.PageNo)
                .Select((page, index) => CreatePage(index + 1, page)).ToReadOnlyList()
                    ?? new List<NorratecMenuFlowPageModel>().ToReadOnlyList();
            
            // Runs after Pages is assigned because GetTotalPrice sums over Pages.
            RecalculateTotalPrice();
        }

        protected NorratecMenuFlow(MenuFlowDetailsModel originalMenuFlowDetailsModel, NorratecOnlineMenuItemModel originalOnlineMenuItemModel, IEnumerable<NorratecMenuFlowPageModel> pages)
            : base(NorratecCartItemType.MenuFlow, originalOnlineMenuItemModel.ProductName, originalOnlineMenuItemModel.Description)
        {
            _originalMenuFlowDetailsModel = originalMenuFlowDetailsModel;
            _originalOnlineMenuItemModel = originalOnlineMenuItemModel;

            AvailabilityState = originalOnlineMenuItemModel.AvailabilityState;

            Pages = pages.ToReadOnlyList();

            RecalculateTotalPrice();
        }

        /// <summary>
        /// For example, an override price of 5 with page totals of 2 and 3.5 gives 10.5.
        /// </summary>
        protected override decimal GetTotalPrice() => Price + Pages.Sum(page => page.TotalPrice);

        /// <summary>
        /// Called by the public constructor once per source page in sorted order, with orderId
        /// starting at 1.
        /// </summary>
        protected abstract NorratecMenuFlowPageModel CreatePage(int orderId, MenuFlowPage originalMenuFlowPage);
    }
}
