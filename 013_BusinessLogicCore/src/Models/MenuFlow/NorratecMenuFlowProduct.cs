/*
 * Wraps one menu-flow product from the source data. It adds a changeable quantity, the parent page
 * id, customisation and price-override flags, and an optional ingredients product that replaces
 * the unit price. Quantity changes go through CanIncreaseQuantity and CanDecreaseQuantity, which
 * enforce the product's own minimum and maximum and leave the quantity unchanged instead of
 * clamping it. A change to Quantity also announces TotalPrice. Setting the ingredients product
 * passes OnProductWithIngredientsChanged to SetProperty so the subclass can react.
 */
namespace BusinessLogic.Core.Models.MenuFlow
{
    using ApiService.DTO.Dietary;
    using ApiService.DTO.Enums;
    using ApiService.DTO.MenuFlow;
    using BusinessLogic.Core.Extensions;
    using BusinessLogic.Core.Models.Product;
    using NORRATEC.Extensions.BaseObjects;
    using System.Collections.Generic;
    using System.Linq;

    public abstract class NorratecMenuFlowProduct : NotifyPropertyChanged
    {
        private NorratecProduct _productWithIngredients;
        private int _quantity;

        public NorratecMenuFlowProduct(MenuFlowProduct product, int parentPageId, bool forbidRecipeCustomization, bool hasPriceOverride, PriceChangeMode priceChangeMode, decimal? priceChangeValue)
        {
            OriginalProduct = product;
            // Missing dietary tags become an empty read-only list.
            DietaryTags = (product.DietaryTags?.ToDietaryTags().ToList() ?? new List<DietaryTag>()).AsReadOnly();
            Quantity = product.Quantity.GetValueOrDefault();
            ParentPageId = parentPageId;
            // Customisation needs both permission and ingredients on the source product.
            CanCustomize = !forbidRecipeCustomization && product.HasIngredients;
            HasPriceOverride = hasPriceOverride;
            PriceChangeMode = priceChangeMode;
            // A null price change value is stored as 0.
            PriceChangeValue = priceChangeValue.GetValueOrDefault();
        }

        protected NorratecMenuFlowProduct(MenuFlowProduct product, int parentPageId, bool canCustomize, bool hasPriceOverride, PriceChangeMode priceChangeMode, decimal? priceChangeValue, NorratecProduct productWithIngredients = null)
        {
            OriginalProduct = product;
            // Assigned through the property, so the abstract OnProductWithIngredientsChanged is
            // handed to SetProperty before the derived constructor body has run.
            ProductWithIngredients = productWithIngredients;
            DietaryTags = OriginalProduct.DietaryTags.ToDietaryTags().ToList();
            Quantity = product.Quantity.GetValueOrDefault();
            ParentPageId = parentPageId;
            CanCustomize = canCustomize;
            HasPriceOverride = hasPriceOverride;
            PriceChangeMode = priceChangeMode;
            PriceChangeValue = priceChangeValue.GetValueOrDefault();
        }

        public MenuFlowProduct OriginalProduct { get; }

        public long Id => OriginalProduct.ProductId;

        public long Plu => OriginalProduct.Plu;

        public int ParentPageId { get; }

        public string Name => OriginalProduct.ProductName;

        public string Description => OriginalProduct.ProductDescription;

        public int? Kilojoules => (int?)OriginalProduct.Kilojoules;

        public IEnumerable<DietaryTag> DietaryTags { get; }

        public decimal PriceChangeValue { get; }

        public PriceChangeMode PriceChangeMode { get; }

        /// <summary>
        /// With the override flag set, only OverridenPrice counts, and a missing one gives 0.
        /// Otherwise OverridenPrice wins when present and OriginalPrice is the fallback. Example:
        /// flag off, no override and an original price of 5.00 gives 5.00.
        /// </summary>
        public decimal Price => HasPriceOverride
                ? OriginalProduct.OverridenPrice.GetValueOrDefault()
                : OriginalProduct.OverridenPrice ?? OriginalProduct.OriginalPrice.GetValueOrDefault();

        public bool IsInstruction => OriginalProduct.IsInstruction;

        public int MinimumQuantity => OriginalProduct.MinimumQuantity.GetValueOrDefault();

        public int? MaximumQuantity
        {
            get
            {
                // A missing, zero or negative maximum means no upper limit.
                if (OriginalProduct.MaximumQuantity.GetValueOrDefault() <= 0)
                {
                    return null;
                }

                return OriginalProduct.MaximumQuantity;
            }
        }

        public bool CanCustomize { get; }

        public bool HasPriceOverride { get; }

        public decimal TotalPrice
        {
            get
            {
                // The ingredients product's total, when set, replaces the unit price. Example: a
                // unit price of 4.50 with quantity 2 gives 9.00.
                var price = ProductWithIngredients?.TotalPrice ?? Price;
                return price * Quantity;
            }
        }

        public int? KioskAutoAddQty => OriginalProduct.KioskAutoAddQty;

        public ProductExclusionState ProductExclusionState => OriginalProduct.State;

        public NorratecProduct ProductWithIngredients
        {
            get => _productWithIngredients;
            set => SetProperty(ref _productWithIngredients, value, () => OnProductWithIngredientsChanged(value));
        }

        public int Quantity
        {
            get => _quantity;
            // TotalPrice depends on Quantity, so its change is announced from the same setter
            // callback.
            set => SetProperty(ref _quantity, value, () => OnPropertyChanged(nameof(TotalPrice)));
        }

        protected abstract void OnProductWithIngredientsChanged(NorratecProduct value);

        public bool CanDecreaseQuantity(int quantityToDecrease = 1)
        {
            // Example: with minimum 1 and quantity 3, removing 2 leaves 1 and is allowed, but
            // removing 3 is not.
            return Quantity - quantityToDecrease >= MinimumQuantity;
        }

        public bool CanIncreaseQuantity(int additionalQuantity = 1)
        {
            if (MaximumQuantity.HasValue)
            {
                return Quantity + additionalQuantity <= MaximumQuantity.Value;
            }

            return true;
        }

        public void ResetQuantity()
        {
            // Goes back to the source quantity, or 0 when the source gives none.
            Quantity = OriginalProduct.Quantity.GetValueOrDefault();
        }

        public void IncreaseQuantity(int additionalQuantity = 1)
        {
            // An increase past the maximum is skipped, not clamped, and nothing tells the caller.
            if (CanIncreaseQuantity(additionalQuantity))
            {
                Quantity += additionalQuantity;
            }
        }

        public void DecreaseQuantity(int quantityToDecrease = 1)
        {
            // A decrease below the minimum is likewise skipped without notice.
            if (CanDecreaseQuantity(quantityToDecrease))
            {
                Quantity -= quantityToDecrease;
            }
        }
    }
}
