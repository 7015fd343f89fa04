/*
 * Represents one size of a product, with its own base price, ingredient sections and optional
 * extras. Named optional groups become sections first, followed by the default-ingredient groups.
 * The first optional group with a null or empty name becomes Extras, and Extras is null when there
 * is no such group. TotalPrice is computed on every read: the base price (zero when the override
 * flag is set) is adjusted by RecalculateUsingPriceChangeValue with the stored mode and value,
 * then the section and extras totals are added.
 */
namespace BusinessLogic.Core.Models.Product
{
    using System.Collections.Generic;
    using System.Linq;
    using ApiService.DTO.Enums;
    using ApiService.DTO.Product;
    using BusinessLogic.Core.Extensions;
    using NORRATEC.Extensions.BaseObjects;
    using NORRATEC.Extensions.Collections;

    public abstract class NorratecProductSizingOption : NotifyPropertyChanged
    {
        /// <summary>
        /// These three fields are set only by the first constructor, so a copy has false, the
        /// enum's default and 0.
        /// </summary>
        private readonly bool _hasPriceOverride;
        private readonly PriceChangeMode _priceChangeMode;
        private readonly decimal _priceChangeValue;
        private readonly decimal _originalPrice;
        private bool _isSelected;

        protected NorratecProductSizingOption(
            ProductRecipeModel product,
            ProductSizeOption sizeOption,
            bool hasPriceOverride,
            PriceChangeMode priceChangeMode,
            decimal priceChangeValue)
        {
            this._hasPriceOverride = hasPriceOverride;
            this._priceChangeMode = priceChangeMode;
            this._priceChangeValue = priceChangeValue;

            this.ProductId = product.ProductId;
            this.Plu = product.Plu;
            this.Name = sizeOption.SizeName;
            // This is the unmodified product price; Price returns 0 instead when the override flag
            // is set.
            this._originalPrice = product.Price;
            this.Kilojoules = (int)sizeOption.Kilojoules.GetValueOrDefault();
            this.Size = sizeOption.ServingSizeText;
            this.AvailabilityState = product.ExclusionState;
            // CreateSections and CreateExtras call the subclass factories while the base
            // constructor is still running.
            this.Sections = this.CreateSections(product).ToList();
            this.Extras = this.CreateExtras(product);
        }

        protected NorratecProductSizingOption(NorratecProductSizingOption productSizingOption, bool isFree = false)
        {
            this.ProductId = productSizingOption.ProductId;
            this.Plu = productSizingOption.Plu;
            this.Name = productSizingOption.Name;
            // Takes the source's Price, which is already 0 if the source had an override, and uses
            // 0 for free copies.
            this._originalPrice = isFree ? decimal.Zero : productSizingOption.Price;
            this.Kilojoules = productSizingOption.Kilojoules;
            this.Size = productSizingOption.Size;
            this.AvailabilityState = productSizingOption.AvailabilityState;
            this.IsSelected = productSizingOption.IsSelected;
            // A source without extras gives a copy without extras.
            this.Extras = productSizingOption.Extras?.Copy(isFree);
            this.Sections = productSizingOption.Sections.Select(section => section.Copy(isFree)).ToReadOnlyList();
        }

        public abstract NorratecProductSizingOption Copy(bool isFree);

        protected abstract NorratecProductSection CreateProductSection(
            ProductRecipeDefaultIngredientModel productRecipeDefaultIngredientGroupModel);

        protected abstract NorratecProductExtraSection CreateExtra(
            ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel);

        protected abstract NorratecProductSection CreateProductSection(
            ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel);

        private IEnumerable<NorratecProductSection> CreateSections(ProductRecipeModel product)
        {
            // Only optional groups with a non-empty DisplayName become sections, and unnamed
            // groups are left to CreateExtras. The optional sections come before the default ones.
            var sections = product
                .OptionalIngredientsGroups?
                .Where(x => !string.IsNullOrEmpty(x.DisplayName))
                .Select(this.CreateProductSection)
                .ToList() ?? new List<NorratecProductSection>();
            sections.AddRange(
                product.DefaultIngredients?.Select(this.CreateProductSection) ??
                Enumerable.Empty<NorratecProductSection>());
            return sections;
        }

        private NorratecProductExtraSection CreateExtras(ProductRecipeModel product)
        {
            // Only the first unnamed group is used, and any later unnamed groups are ignored.
            var extra = product
                .OptionalIngredientsGroups?
                .FirstOrDefault(x => string.IsNullOrEmpty(x.DisplayName));

            if (extra is null)
            {
                return null;
            }

            return this.CreateExtra(extra);
        }

        public long ProductId { get; }

        public long Plu { get; }

        public string Name { get; }

        public int Kilojoules { get; }

        public decimal Price => this._hasPriceOverride ? decimal.Zero : this._originalPrice;

        /// <summary>
        /// Adds each section's cached TotalPrice to the extras' computed total, and missing extras
        /// count as 0.
        /// </summary>
        public decimal ExtraPrice => this.Sections.Sum(section => section.TotalPrice) + (this.Extras?.TotalPrice ?? decimal.Zero);

        /// <summary>
        /// The price change is applied only to the base price, not to the section and extras
        /// amounts added after it.
        /// </summary>
        public decimal TotalPrice => this.Price.RecalculateUsingPriceChangeValue(this._priceChangeMode, this._priceChangeValue) + this.ExtraPrice;

        public string Size { get; }

        public IReadOnlyList<NorratecProductSection> Sections { get; }

        public NorratecProductExtraSection Extras { get; }

        public ProductExclusionState AvailabilityState { get; }

        public bool IsSelected
        {
            get => this._isSelected;
            set => this.SetProperty(ref this._isSelected, value);
        }
    }
}
