/*
 * Models a configurable product as a cart item whose price, sections, extras and sizing options
 * come from recipe models. Each constructor builds the product from a different source: a menu
 * item with recipes, a menu flow product, a reward, a bare menu item, or an existing product.
 * Concrete subclasses supply the factory methods that turn recipe groups and sizes into section,
 * extra and sizing-option objects. Selecting a sizing option replaces the product's PLU, price,
 * kilojoules, sections and extras with that option's own. Every constructor and every ingredient
 * or size change ends in OnSectionSelectedCountChanged, which refreshes the total price,
 * IngredientsPrice and IsSubmittable together.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Dietary;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.Product;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Rewards;
using Cart.Interfaces;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections;

namespace BusinessLogic.Core.Models.Product
{
    /// <summary>
    /// Subclasses implement the four factory methods. The base constructors call those methods, so
    /// they run before any subclass constructor body has run.
    /// </summary>
    public abstract class NorratecProduct : NorratecCartItem
    {
        /// <summary>
        /// Only some constructors set each of these source fields, so any of them can be null
        /// depending on how the product was built.
        /// </summary>
        protected readonly NorratecMenuFlowProduct _originalMenuFlowProduct;
        protected readonly NorratecProductReward _originalReward;
        protected readonly NorratecOnlineMenuItemModel _originalMenuItem;
        /// <summary>
        /// The recipe whose sections and extras seed the product. For sized products it is also the
        /// recipe whose ProductId picks the initially selected sizing option.
        /// </summary>
        protected readonly ProductRecipeModel _defaultProductSizing;
        /// <summary>
        /// One recipe per available size. The sizing options are built from these recipes.
        /// </summary>
        protected readonly IEnumerable<ProductRecipeModel> _originalProductSizings;

        /// <summary>
        /// Backing fields are written through SetProperty so that changes are raised to observers.
        /// Constructors write _plu and _price directly and skip that step.
        /// </summary>
        private IReadOnlyList<NorratecProductSection> _sections;
        private long _plu;
        private decimal _price;
        private decimal? _kilojoules;
        private NorratecProductSizingOption _selectedSizingOption;
        private NorratecProductExtraSection _extras;
        private string _specialInstructions;
        private decimal _ingredientsPrice;
        private bool _isSubmittable;

        public long Id { get; }

        public int? BrandId => _originalMenuItem?.BrandId;

        public bool HasSizingOptions { get; }

        public ProductExclusionState AvailabilityState { get; }

        public PriceChangeMode PriceChangeMode { get; }

        public decimal PriceChangeValue { get; }

        public IReadOnlyList<DietaryTag> DietaryTags { get; }

        /// <summary>
        /// When it has a value it replaces the base price in GetTotalPrice, even when the value is
        /// 0.
        /// </summary>
        public decimal? PriceOverride { get; }

        public IReadOnlyList<NorratecProductSizingOption> SizingOptions { get; }

        public IReadOnlyList<NorratecProductSection> Sections
        {
            get => _sections;
            protected set => SetProperty(ref _sections, value);
        }

        public long Plu
        {
            get => _plu;
            private set => SetProperty(ref _plu, value);
        }

        public decimal Price
        {
            get => _price;
            private set => SetProperty(ref _price, value);
        }

        public decimal? Kilojoules
        {
            get => _kilojoules;
            private set => SetProperty(ref _kilojoules, value);
        }

        public NorratecProductSizingOption SelectedSizingOption
        {
            get => _selectedSizingOption;
            private set => SetProperty(ref _selectedSizingOption, value);
        }

        public NorratecProductExtraSection Extras
        {
            get => _extras;
            private set => SetProperty(ref _extras, value);
        }

        public string SpecialInstructions
        {
            get => _specialInstructions;
            set => SetProperty(ref _specialInstructions, value);
        }

        /// <summary>
        /// Sum of section and extra prices only, without the base price. It is refreshed in
        /// OnSectionSelectedCountChanged.
        /// </summary>
        public decimal IngredientsPrice
        {
            get => _ingredientsPrice;
            private set => SetProperty(ref _ingredientsPrice, value);
        }

        /// <summary>
        /// False while any required section has no selected ingredient.
        /// </summary>
        public bool IsSubmittable
        {
            get => _isSubmittable;
            private set => SetProperty(ref _isSubmittable, value);
        }

        /// <summary>
        /// Builds a visible section from a named optional ingredient group.
        /// </summary>
        protected abstract NorratecProductSection CreateProductSection(
            ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel);

        /// <summary>
        /// Builds a section from a default ingredient. These sections are appended after the
        /// optional-group sections.
        /// </summary>
        protected abstract NorratecProductSection CreateProductSection(
            ProductRecipeDefaultIngredientModel productRecipeDefaultIngredientModel);

        /// <summary>
        /// Builds the extras section from the unnamed optional ingredient group.
        /// </summary>
        protected abstract NorratecProductExtraSection CreateExtra(
            ProductRecipeOptionalIngredientGroupModel productRecipeOptionalIngredientGroupModel);

        /// <summary>
        /// sizeOption is null when the default recipe lists no size option with this recipe's
        /// ProductId.
        /// </summary>
        protected abstract NorratecProductSizingOption CreateSizingOption(ProductRecipeModel productSizing,
            ProductSizeOption sizeOption);

        protected NorratecProduct(IEnumerable<ProductRecipeModel> productRecipes, NorratecOnlineMenuItemModel menuItem) : base(
            NorratecCartItemType.Standard, menuItem.ProductName, menuItem.Description)
        {
            // Materialised once so later lookups do not re-enumerate the caller's sequence.
            _originalProductSizings = productRecipes.ToList();
            _originalMenuItem = menuItem;

            // The default sizing is the recipe whose ProductId equals the menu item's ProductId.
            // It is passed through Guard with a message for the case where no recipe matches.
            _defaultProductSizing = _originalProductSizings
                .FirstOrDefault(product => product.ProductId == menuItem.ProductId)
                .Guard(nameof(_originalProductSizings), "Cannot create a product without at least its default sizing");

            Id = menuItem.ProductId;

            _plu = _defaultProductSizing.Plu;
            _price = _defaultProductSizing.Price;
            // PLU and price come from the default recipe, but the energy value comes from the menu
            // item.
            Kilojoules = (int?) menuItem.Kilojoules;

            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);

            AvailabilityState = _defaultProductSizing.ExclusionState;

            HasSizingOptions = menuItem.HasSizingOptions;

            // A null tag list becomes an empty read-only list, so DietaryTags is never null here.
            DietaryTags = menuItem.DietaryTags?.ToReadOnlyList() ?? new List<DietaryTag>().AsReadOnly();
            // Options are built from every recipe only when the menu item says it has sizes.
            // Otherwise the list is empty and selection below does nothing.
            SizingOptions = HasSizingOptions
                ? CreateSizingOptions(_defaultProductSizing, _originalProductSizings).ToReadOnlyList()
                : Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();

            // If no option matches the default recipe, FirstOrDefault yields null and
            // SelectSizingOption returns early. The product then keeps the default recipe's PLU,
            // price and sections.
            SelectSizingOption(
                SizingOptions.FirstOrDefault(sizingOption => sizingOption.ProductId == _defaultProductSizing.ProductId)
            );

            // Run last so the totals and submittability reflect the sections and extras just
            // built.
            OnSectionSelectedCountChanged();
        }

        protected NorratecProduct(ProductRecipeModel productRecipe, NorratecMenuFlowProduct originalMenuFlowProduct) : base(
            NorratecCartItemType.Standard,
            originalMenuFlowProduct.Name, originalMenuFlowProduct.Description)
        {
            _originalMenuFlowProduct = originalMenuFlowProduct;
            _defaultProductSizing = productRecipe;
            Id = originalMenuFlowProduct.Id;

            _plu = _defaultProductSizing.Plu;
            _price = _defaultProductSizing.Price;

            PriceChangeMode = originalMenuFlowProduct.PriceChangeMode;
            PriceChangeValue = originalMenuFlowProduct.PriceChangeValue;
            // A flag rather than an amount: with an override the base price counts as 0. For
            // example, sections at 1.50 plus extras at 2.00 total 3.50.
            PriceOverride = originalMenuFlowProduct.HasPriceOverride ? 0m : (decimal?) null;
            // A missing energy value becomes 0 here, unlike the reward constructor, which leaves
            // it null.
            Kilojoules = _originalMenuFlowProduct.Kilojoules.GetValueOrDefault();
            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);

            AvailabilityState = _defaultProductSizing.ExclusionState;

            HasSizingOptions = false;

            DietaryTags = originalMenuFlowProduct.DietaryTags?.ToReadOnlyList() ??
                          new List<DietaryTag>().AsReadOnly();
            SizingOptions = Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Name comes from the recipe but the description comes from the reward. Id is the reward's
        /// ProductId.
        /// </summary>
        protected NorratecProduct(ProductRecipeModel productRecipe, NorratecProductReward reward) : base(
            NorratecCartItemType.Standard,
            productRecipe.ProductName, reward.Description)
        {
            _originalReward = reward;
            _defaultProductSizing = productRecipe;

            Id = reward.ProductId;

            _plu = _defaultProductSizing.Plu;
            _price = _defaultProductSizing.Price;
            // A recipe with no size options, or none at all, leaves the energy unknown.
            Kilojoules = _defaultProductSizing.ProductSizeOptions?.FirstOrDefault()?.Kilojoules;

            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);

            AvailabilityState = _defaultProductSizing.ExclusionState;

            HasSizingOptions = false;

            SizingOptions = Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();
            // Rewards carry no dietary tags in this path.
            DietaryTags = new List<DietaryTag>().AsReadOnly();

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Copies pricing and text from an existing product but rebuilds sections and extras from
        /// the recipes. Ingredient choices made on the source are therefore not carried over.
        /// </summary>
        protected NorratecProduct(NorratecProduct product, IEnumerable<ProductRecipeModel> originalProductSizings,
            NorratecOnlineMenuItemModel originalMenuItem) : base(
            NorratecCartItemType.Standard, product.Name, product.Description)
        {
            _originalProductSizings = originalProductSizings;
            _originalMenuItem = originalMenuItem;

            // First throws InvalidOperationException when no recipe matches the menu item's
            // ProductId.
            _defaultProductSizing =
                _originalProductSizings.First(sizing => sizing.ProductId == originalMenuItem.ProductId);

            Id = product.Id;

            // These copied values are overwritten by the default option's PLU and price if
            // SelectSizingOption below finds a match.
            _plu = product.Plu;
            _price = product.Price;
            PriceOverride = product.PriceOverride;
            PriceChangeMode = product.PriceChangeMode;
            PriceChangeValue = product.PriceChangeValue;
            Kilojoules = product.Kilojoules;
            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);
            DietaryTags = product.DietaryTags;
            SpecialInstructions = product.SpecialInstructions;

            AvailabilityState = _defaultProductSizing.ExclusionState;

            HasSizingOptions = product.HasSizingOptions;
            SizingOptions = HasSizingOptions
                ? CreateSizingOptions(_defaultProductSizing, _originalProductSizings).ToReadOnlyList()
                : Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();

            SelectSizingOption(
                SizingOptions.FirstOrDefault(sizingOption => sizingOption.ProductId == _defaultProductSizing.ProductId)
            );

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Builds from a menu flow product with pricing rules supplied by the caller. Size
        /// availability is read from the recipe rather than from a flag.
        /// </summary>
        protected NorratecProduct(MenuFlowProduct product, IEnumerable<ProductRecipeModel> originalProductSizings,
            decimal? priceOverride, PriceChangeMode priceChangeMode, decimal? priceChangeValue) : base(
            NorratecCartItemType.Standard, product.ProductName, product.ProductDescription)
        {
            _originalProductSizings = originalProductSizings;
            _defaultProductSizing =
                _originalProductSizings.First(sizing => sizing.ProductId == product.ProductId);

            Id = product.ProductId;

            _plu = product.Plu;
            // A missing original price becomes 0, and a missing change value becomes 0 below.
            _price = product.OriginalPrice.GetValueOrDefault();
            PriceOverride = priceOverride;
            PriceChangeMode = priceChangeMode;
            PriceChangeValue = priceChangeValue.GetValueOrDefault();
            Kilojoules = product.Kilojoules;
            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);
            AvailabilityState = _defaultProductSizing.ExclusionState;
            // Comparing with true makes a null ProductSizeOptions count as no sizes.
            HasSizingOptions = _defaultProductSizing.ProductSizeOptions?.Any() == true;
            SizingOptions = HasSizingOptions
                ? CreateSizingOptions(_defaultProductSizing, _originalProductSizings).ToReadOnlyList()
                : Enumerable.Empty<NorratecProductSizingOption>().ToReadOnlyList();
            SelectSizingOption(
                SizingOptions.FirstOrDefault(sizingOption => sizingOption.ProductId == _defaultProductSizing.ProductId)
            );

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Rebuilds sections from the given recipe, but reuses the source product's sizing option
        /// objects rather than creating new ones.
        /// </summary>
        protected NorratecProduct(NorratecProduct product, ProductRecipeModel originalProduct,
            NorratecMenuFlowProduct originalMenuFlowProduct) : base(
            NorratecCartItemType.Standard, product.Name,
            product.Description)
        {
            _defaultProductSizing = originalProduct;
            _originalMenuFlowProduct = originalMenuFlowProduct;
            Id = product.Id;

            _plu = product.Plu;
            _price = product.Price;
            PriceOverride = product.PriceOverride;
            PriceChangeMode = product.PriceChangeMode;
            PriceChangeValue = product.PriceChangeValue;
            // The cast to int? truncates toward zero, so 512.7 kilojoules becomes 512.
            Kilojoules = (int?) product.Kilojoules;
            Sections = CreateSections(_defaultProductSizing).ToReadOnlyList();
            Extras = CreateExtras(_defaultProductSizing);
            DietaryTags = product.DietaryTags;
            SpecialInstructions = product.SpecialInstructions;
            HasSizingOptions = product.HasSizingOptions;
            // This is the same list instance as the source's. Selecting below sets IsSelected on
            // option objects that the source also holds.
            SizingOptions = product.SizingOptions;

            SelectSizingOption(
                SizingOptions.FirstOrDefault(sizingOption => sizingOption.ProductId == _defaultProductSizing.ProductId)
            );

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// A product built only from a menu item has no sections, no extras and no sizes, so its
        /// total is just its price.
        /// </summary>
        protected NorratecProduct(NorratecOnlineMenuItemModel menuItem) : base(
            NorratecCartItemType.Standard,
            menuItem.ProductName,
            menuItem.Description)
        {
            _originalMenuItem = menuItem;
            Id = menuItem.ProductId;

            _plu = menuItem.Plu;
            // A missing price or energy value becomes 0.
            _price = menuItem.Price.GetValueOrDefault();
            Kilojoules = menuItem.Kilojoules.GetValueOrDefault();

            Sections = Enumerable.Empty<NorratecProductSection>().ToReadOnlyList();
            Extras = null;

            AvailabilityState = menuItem.AvailabilityState;

            DietaryTags = menuItem.DietaryTags?.ToReadOnlyList() ?? new List<DietaryTag>().AsReadOnly();

            HasSizingOptions = false;
            SizingOptions = new List<NorratecProductSizingOption>().AsReadOnly();

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Copies another product, passing isFree on to every section, extra and sizing-option
        /// copy. The state override, when given, replaces the source's availability.
        /// </summary>
        protected NorratecProduct(NorratecProduct product, bool isFree = false,
            ProductExclusionState? overridenExclusionState = null) : base(
            NorratecCartItemType.Standard, product.Name, product.Description)
        {
            // _defaultProductSizing and _originalReward are not copied, so both stay null on the
            // copy.
            _originalMenuItem = product._originalMenuItem;
            _originalMenuFlowProduct = product._originalMenuFlowProduct;
            _originalProductSizings = product._originalProductSizings;
            Id = product.Id;

            _plu = product.Plu;
            // Only the base price is zeroed here. The copied parts receive isFree through their
            // own Copy methods.
            _price = isFree ? decimal.Zero : product._price;
            PriceOverride = product.PriceOverride;
            PriceChangeMode = product.PriceChangeMode;
            PriceChangeValue = product.PriceChangeValue;
            Kilojoules = product.Kilojoules;
            Sections = product.Sections?.Select(section => section.Copy(isFree)).ToReadOnlyList() ??
                       new List<NorratecProductSection>();
            Extras = product.Extras?.Copy(isFree);
            AvailabilityState = overridenExclusionState ?? product.AvailabilityState;
            DietaryTags = product.DietaryTags;
            HasSizingOptions = product.HasSizingOptions;
            SizingOptions = product.SizingOptions?.Select(sizingOption => sizingOption.Copy(isFree))
                                .ToReadOnlyList() ??
                            new List<NorratecProductSizingOption>();
            SpecialInstructions = product.SpecialInstructions;

            // Re-selects the copy of the source's selected option.
            SelectSizingOption(SizingOptions.FirstOrDefault(sizingOption =>
                sizingOption.ProductId == product.SelectedSizingOption?.ProductId));

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// The sections list is new, but it holds the option's own section objects. Later
        /// ingredient changes therefore act on that option's sections.
        /// </summary>
        protected virtual void OnSizingOptionSelected(NorratecProductSizingOption selectedSizingOption)
        {
            Plu = selectedSizingOption.Plu;
            Extras = selectedSizingOption.Extras;
            Sections = new List<NorratecProductSection>(selectedSizingOption.Sections).ToReadOnlyList();
            Kilojoules = selectedSizingOption.Kilojoules;
            // Price becomes the option's price, so switching size changes the base price that the
            // totals use.
            Price = selectedSizingOption.Price;
            // Only submittability is refreshed here. The total price is refreshed by the call to
            // OnSectionSelectedCountChanged that follows in SelectSizingOption.
            IsSubmittable = EnsureIsSubmittable();
        }

        /// <summary>
        /// Clears ingredient choices on an option that is not currently selected. The selected
        /// option is left untouched.
        /// </summary>
        protected virtual void ResetSize(NorratecProductSizingOption sizing)
        {
            if (sizing.IsSelected)
                return;

            foreach (var section in sizing.Sections)
            {
                section.Reset();
            }

            sizing.Extras.Clear();
        }

        /// <summary>
        /// With a selected option, the option's totals are used and PriceChangeMode and
        /// PriceChangeValue are ignored. For example, ExtraPrice 2.00 with PriceOverride 5.00 gives
        /// 7.00. Otherwise the result is the base price (override, or Price adjusted by the change
        /// rule) plus all section totals plus extras.
        /// </summary>
        protected override decimal GetTotalPrice()
        {
            if (SelectedSizingOption != null)
            {
                if (PriceOverride.HasValue)
                {
                    return SelectedSizingOption.ExtraPrice + PriceOverride.Value;
                }

                return SelectedSizingOption.TotalPrice;
            }

            return (PriceOverride ?? RecalculateUsingPriceChangeValue(Price))
                   + Sections.Sum(section => section.TotalPrice)
                   + (Extras?.TotalPrice ?? decimal.Zero);
        }

        /// <summary>
        /// Ignores sections that are not in the current Sections list, such as those of a size that
        /// is no longer selected.
        /// </summary>
        public void IncreaseIngredientQuantity(NorratecProductSection section, NorratecProductIngredient ingredient)
        {
            if (!Sections.Contains(section))
            {
                return;
            }

            section.IncreaseIngredientQuantity(ingredient);

            OnSectionSelectedCountChanged();
        }

        public void DecreaseIngredientQuantity(NorratecProductSection section, NorratecProductIngredient ingredient)
        {
            if (!Sections.Contains(section))
            {
                return;
            }

            section.DecreaseIngredientQuantity(ingredient);

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Extras are not membership-checked; the extras section handles the ingredient itself.
        /// Totals are refreshed whether or not the quantity changed.
        /// </summary>
        public void IncreaseExtraIngredientQuantity(NorratecProductExtraIngredient extraIngredient)
        {
            Extras.TryIncreaseQuantity(extraIngredient);

            OnSectionSelectedCountChanged();
        }

        public void DecreaseExtraIngredientQuantity(NorratecProductExtraIngredient extraIngredient)
        {
            Extras.TryDecreaseQuantity(extraIngredient);

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Same membership rule as the quantity methods. Any change refreshes price and
        /// submittability.
        /// </summary>
        public void ToggleIngredient(NorratecProductSection section, NorratecProductIngredient ingredient)
        {
            if (!Sections.Contains(section))
            {
                return;
            }

            section.ToggleIngredient(ingredient);

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Does nothing for a null option or when the product has no sizes. Exactly one option ends
        /// with IsSelected set to true.
        /// </summary>
        public void SelectSizingOption(NorratecProductSizingOption selectedSizingOption)
        {
            if (SizingOptions.IsNullOrEmpty() || selectedSizingOption == null)
                return;

            foreach (var sizing in SizingOptions)
            {
                sizing.IsSelected = sizing == selectedSizingOption;
            }

            // Set before OnSizingOptionSelected and the recalculation, so GetTotalPrice already
            // sees the new option.
            SelectedSizingOption = selectedSizingOption;

            OnSizingOptionSelected(selectedSizingOption);

            OnSectionSelectedCountChanged();
        }

        /// <summary>
        /// Every mutation path calls this, so price, IngredientsPrice and IsSubmittable stay in
        /// step.
        /// </summary>
        protected void OnSectionSelectedCountChanged()
        {
            RecalculateTotalPrice();
            // Extras may be null (for a bare menu item, or a recipe with no unnamed group) and
            // then count as 0.
            IngredientsPrice = Sections.Sum(section => section.TotalPrice) +
                               (Extras?.TotalPrice ?? decimal.Zero);
            IsSubmittable = EnsureIsSubmittable();
        }

        /// <summary>
        /// Named optional groups become sections in recipe order. Default ingredients follow.
        /// Groups with an empty or null DisplayName are skipped here because CreateExtras handles
        /// them.
        /// </summary>
        private IEnumerable<NorratecProductSection> CreateSections(ProductRecipeModel product)
        {
            var sections = product.OptionalIngredientsGroups?
                .Where(ingredientGroupModel => !string.IsNullOrEmpty(ingredientGroupModel.DisplayName))
                .Select(CreateProductSection)
                .ToList() ?? new List<NorratecProductSection>();

            sections.AddRange(product.DefaultIngredients?.Select(CreateProductSection) ?? Enumerable.Empty<NorratecProductSection>());

            return sections;
        }

        private NorratecProductExtraSection CreateExtras(ProductRecipeModel product)
        {
            // Only the first unnamed group becomes the extras section. Any further unnamed groups
            // become neither sections nor extras.
            var extrasGroupModel = product.OptionalIngredientsGroups?
                .FirstOrDefault(ingredientGroupModel =>
                    string.IsNullOrEmpty(ingredientGroupModel.DisplayName));

            return extrasGroupModel == null ? null : CreateExtra(extrasGroupModel);
        }

        /// <summary>
        /// Creates one option per recipe. Each option is paired with the default recipe's size
        /// option that has the same ProductId, or with null if none does.
        /// </summary>
        private IEnumerable<NorratecProductSizingOption> CreateSizingOptions(ProductRecipeModel menuItemProduct,
            IEnumerable<ProductRecipeModel> productSizingsList)
        {
            return productSizingsList.Select(productSizing =>
            {
                return CreateSizingOption(productSizing,
                    menuItemProduct.ProductSizeOptions.FirstOrDefault(sizingOption =>
                        sizingOption.ProductId == productSizing.ProductId));
            }).ToReadOnlyList();
        }

        /// <summary>
        /// Each required section needs at least one selected ingredient. With no sections at all,
        /// All returns true.
        /// </summary>
        private bool EnsureIsSubmittable()
        {
            return Sections.All(section => !section.IsRequired || section.SelectedIngredients.Count > 0);
        }

        /// <summary>
        /// Applies PriceChangeMode and PriceChangeValue through the shared decimal extension. It is
        /// used only when no option is selected and no override is set.
        /// </summary>
        private decimal RecalculateUsingPriceChangeValue(decimal toRecalculate)
        {
            return toRecalculate.RecalculateUsingPriceChangeValue(PriceChangeMode, PriceChangeValue);
        }
    }
}
