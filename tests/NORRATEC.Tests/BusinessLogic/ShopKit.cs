/*
 * Supplies the concrete subclasses that the framework's abstract product, combo and location
 * models need, so tests can build cart lines from ShopMenu data. Constructors only forward to the
 * base. The protected Create overrides are how the base builds child objects: products and sizes
 * create sections and extras, sections create ingredients, and combo pages create combo products.
 * Each Copy(isFree) goes through a private copy constructor, so a copy keeps the test subclass.
 * ShopProduct and ShopCombo also implement the cart interfaces, exposing Id as OnlineMenuItemId.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.Location;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.OnlineMenu;
using ApiService.DTO.Product;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Product;
using BusinessLogic.Core.Models.Rewards;
using Cart.Interfaces;
using Plugin.Geolocator.Abstractions;

namespace NORRATEC.Tests.BusinessLogic
{
    // The concrete cart models an app derives from the framework's abstract ones: each factory
    // builds the app's own subclass, nothing more.

    internal sealed class ShopIngredient : NorratecProductIngredient
    {
        /// <summary>
        /// Made from a default (preselectable) option of a recipe.
        /// </summary>
        public ShopIngredient(ProductRecipeDefaultIngredientOptionModel option) : base(option) { }
        /// <summary>
        /// Made from an option of an optional ingredient group.
        /// </summary>
        public ShopIngredient(ProductRecipeOptionalIngredientGroupOptionModel option) : base(option) { }
        /// <summary>
        /// Used only by Copy; isFree is passed on to the base.
        /// </summary>
        private ShopIngredient(NorratecProductIngredient source, bool isFree) : base(source, isFree) { }
        public override NorratecProductIngredient Copy(bool isFree) => new ShopIngredient(this, isFree);
    }

    internal sealed class ShopSection : NorratecProductSection
    {
        public ShopSection(ProductRecipeDefaultIngredientModel group) : base(group) { }
        public ShopSection(ProductRecipeOptionalIngredientGroupModel group) : base(group) { }
        private ShopSection(NorratecProductSection source, bool isFree) : base(source, isFree) { }
        public override NorratecProductSection Copy(bool isFree) => new ShopSection(this, isFree);
        protected override NorratecProductIngredient CreateIngredient(ProductRecipeDefaultIngredientOptionModel option) => new ShopIngredient(option);
        protected override NorratecProductIngredient CreateIngredient(ProductRecipeOptionalIngredientGroupOptionModel option) => new ShopIngredient(option);
    }

    internal sealed class ShopExtraIngredient : NorratecProductExtraIngredient
    {
        public ShopExtraIngredient(ProductRecipeOptionalIngredientGroupOptionModel option) : base(option) { }
        private ShopExtraIngredient(NorratecProductExtraIngredient source, bool isFree) : base(source, isFree) { }
        public override NorratecProductExtraIngredient Copy(bool isFree) => new ShopExtraIngredient(this, isFree);
    }

    internal sealed class ShopExtras : NorratecProductExtraSection
    {
        public ShopExtras(ProductRecipeOptionalIngredientGroupModel group) : base(group) { }
        private ShopExtras(NorratecProductExtraSection source, bool isFree) : base(source, isFree) { }
        public override NorratecProductExtraSection Copy(bool isFree) => new ShopExtras(this, isFree);
        protected override NorratecProductExtraIngredient CreateExtraIngredient(ProductRecipeOptionalIngredientGroupOptionModel option) => new ShopExtraIngredient(option);
    }

    internal sealed class ShopSize : NorratecProductSizingOption
    {
        /// <summary>
        /// Sizes pass false, NoChange and 0, so the price-change rule leaves a size's price as the
        /// recipe gives it.
        /// </summary>
        public ShopSize(ProductRecipeModel recipe, ProductSizeOption size) : base(recipe, size, false, PriceChangeMode.NoChange, 0m) { }
        private ShopSize(NorratecProductSizingOption source, bool isFree) : base(source, isFree) { }
        public override NorratecProductSizingOption Copy(bool isFree) => new ShopSize(this, isFree);
        protected override NorratecProductSection CreateProductSection(ProductRecipeDefaultIngredientModel group) => new ShopSection(group);
        protected override NorratecProductSection CreateProductSection(ProductRecipeOptionalIngredientGroupModel group) => new ShopSection(group);
        protected override NorratecProductExtraSection CreateExtra(ProductRecipeOptionalIngredientGroupModel group) => new ShopExtras(group);
    }

    /// <summary>A product line; for the order check it is matched by its product id.</summary>
    internal sealed class ShopProduct : NorratecProduct, ICartProduct
    {
        public ShopProduct(IEnumerable<ProductRecipeModel> recipes, NorratecOnlineMenuItemModel menuItem) : base(recipes, menuItem) { }
        public ShopProduct(NorratecOnlineMenuItemModel menuItem) : base(menuItem) { }
        public ShopProduct(ProductRecipeModel recipe, NorratecProductReward reward) : base(recipe, reward) { }
        private ShopProduct(NorratecProduct source, bool isFree) : base(source, isFree) { }
        /// <summary>
        /// The cart matches this line through OnlineMenuItemId, which simply returns Id.
        /// </summary>
        public long OnlineMenuItemId => Id;
        /// <summary>
        /// When set, the order check skips this line, as OrderCheckTests shows.
        /// </summary>
        public long? FreeProductId { get; set; }
        /// <summary>
        /// Returns ShopProduct rather than the base type, so callers keep access to FreeProductId
        /// and the cart interface.
        /// </summary>
        public ShopProduct Copy(bool isFree) => new ShopProduct(this, isFree);
        protected override NorratecProductSection CreateProductSection(ProductRecipeOptionalIngredientGroupModel group) => new ShopSection(group);
        protected override NorratecProductSection CreateProductSection(ProductRecipeDefaultIngredientModel group) => new ShopSection(group);
        protected override NorratecProductExtraSection CreateExtra(ProductRecipeOptionalIngredientGroupModel group) => new ShopExtras(group);
        protected override NorratecProductSizingOption CreateSizingOption(ProductRecipeModel recipe, ProductSizeOption size) => new ShopSize(recipe, size);
    }

    internal sealed class ShopMenuItem : NorratecOnlineMenuItemModel
    {
        public ShopMenuItem(OnlineMenuProductResponseModel menuProduct) : base(menuProduct) { }
    }

    internal sealed class ShopComboProduct : NorratecMenuFlowProduct
    {
        public ShopComboProduct(MenuFlowProduct product, int pageId, bool forbid, bool hasPriceOverride, MenuFlowPage page)
            : base(product, pageId, forbid, hasPriceOverride, page.PriceChangeMode, page.PriceChangeValue) { }
        /// <summary>
        /// Raises a TotalPrice change whenever the chosen customised product changes, so listeners
        /// read the price again.
        /// </summary>
        protected override void OnProductWithIngredientsChanged(NorratecProduct value) => OnPropertyChanged(nameof(TotalPrice));
    }

    internal sealed class ShopPage : NorratecMenuFlowPageModel
    {
        /// <summary>
        /// Each page is told whether its combo has an override price.
        /// </summary>
        public ShopPage(int orderId, MenuFlowPage page, bool hasPriceOverride) : base(orderId, page, false, hasPriceOverride) { }
        protected override NorratecMenuFlowProduct CreateProduct(MenuFlowProduct product, int pageId, bool forbid, bool hasPriceOverride) =>
            new ShopComboProduct(product, pageId, forbid, hasPriceOverride, OriginalMenuFlowPage);
    }

    /// <summary>A combo line: with an override price the chosen products come at no extra cost.</summary>
    internal sealed class ShopCombo : NorratecMenuFlow, ICartMenuFlow
    {
        public ShopCombo(MenuFlowDetailsModel details, NorratecOnlineMenuItemModel menuItem) : base(details, menuItem) { }
        public long OnlineMenuItemId => Id;
        public long? UpsellMenuFlowId { get; set; }
        protected override NorratecMenuFlowPageModel CreatePage(int orderId, MenuFlowPage page) =>
            new ShopPage(orderId, page, _originalMenuFlowDetailsModel.OverridePrice.HasValue);
    }

    internal sealed class ShopLocation : LocationModelBase
    {
        /// <summary>
        /// Callers that give only the first three arguments get 0 to 7 days ahead and zero buffers.
        /// </summary>
        public ShopLocation(int locationNo, string timeZoneId, IEnumerable<LocationOrderingTimeInfoModel> hours, int? minDaysAhead = 0,
            int? maxDaysAhead = 7, TimeSpan orderAheadBuffer = default, TimeSpan closingTimeBuffer = default)
            : base(locationNo, new Position { Latitude = -33.87, Longitude = 151.21 }, "1 Main Street", timeZoneId, hours, closingTimeBuffer,
                OnlineOrderingStatus.Open, minDaysAhead, maxDaysAhead, orderAheadBuffer) { }
    }

    /// <summary>
    /// Closes the generic order type over the test location and the framework's cart; it adds no
    /// members.
    /// </summary>
    internal sealed class ShopOrder : NorratecCurrentOrder<ShopLocation, NorratecOrderTypeModel, NorratecCart<NorratecCartItem>>
    {
    }
}
