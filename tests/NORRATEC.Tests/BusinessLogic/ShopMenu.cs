/*
 * Builds new menu and recipe objects on every call, so a test that changes them (ProductRulesTests
 * marks an option sold out) affects no other test. There is one flat white recipe per size, and
 * the menu item points at the Regular one; the combo details describe flow 7 in two pages. The PLU
 * constants let tests find ingredients by value instead of by list position.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.OnlineMenu;
using ApiService.DTO.Product;

namespace NORRATEC.Tests.BusinessLogic
{
    /// <summary>
    /// Menu data as the services hand it over: a flat white in two sizes (milk choice, sugar,
    /// syrups, paid extra shots), a muffin without a recipe and a breakfast combo.
    /// </summary>
    internal static class ShopMenu
    {
        /// <summary>
        /// PLUs that tests look up by value; Caramel and Marshmallow are written inline and looked
        /// up only by position or not at all.
        /// </summary>
        public const long FullCreamPlu = 9002, OatPlu = 9003, SugarPlu = 9010, VanillaPlu = 9021, ShotPlu = 9001;

        /// <summary>
        /// A new array on each call, shared by both recipes and the menu item; Regular 4.5 and
        /// Large 5.5 match the recipe prices.
        /// </summary>
        private static ProductSizeOption[] Sizes() => new[]
        {
            new ProductSizeOption { SizeName = "Regular", ProductId = 101, Plu = 1001, Price = 4.5m },
            new ProductSizeOption { SizeName = "Large", ProductId = 104, Plu = 1004, Price = 5.5m },
        };

        /// <summary>
        /// Only options created with isDefault true start selected.
        /// </summary>
        private static ProductRecipeDefaultIngredientOptionModel Default(long plu, string name, decimal price, bool isDefault = false) =>
            new ProductRecipeDefaultIngredientOptionModel { IsDefault = isDefault, IngredientPlu = plu, IngredientName = name, ExtraPrice = price };

        /// <summary>
        /// Options are in stock unless a state is given; the sold-out Marshmallow is left out of
        /// the offered extras.
        /// </summary>
        private static ProductRecipeOptionalIngredientGroupOptionModel Option(long plu, string name, decimal price, ProductExclusionState state = ProductExclusionState.InStock) =>
            new ProductRecipeOptionalIngredientGroupOptionModel { IngredientPlu = plu, IngredientName = name, ExtraPrice = price, ExclusionState = state };

        /// <summary>
        /// Both size recipes get the same sections, but as separate objects, because the helpers
        /// run again for each recipe.
        /// </summary>
        private static ProductRecipeModel FlatWhiteRecipe(long productId, long plu, decimal price) => new ProductRecipeModel
        {
            ProductId = productId, Plu = plu, ProductName = "Flat White", Price = price, ProductSizeOptions = Sizes(),
            DefaultIngredients = new[]
            {
                new ProductRecipeDefaultIngredientModel { IsRequired = true, DisplayName = "Milk", Options = new[] { Default(FullCreamPlu, "Full cream", 0m, true), Default(OatPlu, "Oat", 0.8m) } },
                new ProductRecipeDefaultIngredientModel { DisplayName = "Sugar", Options = new[] { Default(SugarPlu, "Sugar", 0m, true) } },
            },
            OptionalIngredientsGroups = new[]
            {
                new ProductRecipeOptionalIngredientGroupModel { DisplayName = "Syrups", MaxCount = 2, Options = new[] { Option(VanillaPlu, "Vanilla", 0.5m), Option(9022, "Caramel", 0.5m) } },
                // the unnamed group holds the paid extras
                new ProductRecipeOptionalIngredientGroupModel { DisplayName = "", MaxCount = 3, Options = new[] { Option(ShotPlu, "Extra shot", 0.6m), Option(9030, "Marshmallow", 0.3m, ProductExclusionState.SoldOut) } },
            },
        };

        /// <summary>
        /// Regular comes first; ProductRulesTests edits recipes[0] on the strength of that order.
        /// </summary>
        public static IEnumerable<ProductRecipeModel> FlatWhiteRecipes() => new[] { FlatWhiteRecipe(101, 1001, 4.5m), FlatWhiteRecipe(104, 1004, 5.5m) };

        /// <summary>
        /// The flat white's menu item carries Regular's product id, PLU and price, with both sizes
        /// attached.
        /// </summary>
        public static ShopMenuItem FlatWhiteItem() => new ShopMenuItem(new OnlineMenuProductResponseModel
            { Id = 111, DisplayName = "Flat White", ProductId = 101, Plu = 1001, Price = 4.5m, HasSizeOptions = true, ProductSizeOptions = Sizes() });

        /// <summary>
        /// Product id 201 and PLU 2001 match the combo's first snack and the reward product in
        /// ProductRulesTests.
        /// </summary>
        public static ShopMenuItem MuffinItem() => new ShopMenuItem(new OnlineMenuProductResponseModel
            { Id = 121, DisplayName = "Blueberry Muffin", ProductId = 201, Plu = 2001, Price = 5m });

        /// <summary>
        /// MenuFlowId 7 ties this menu item to the combo details; it has no product id.
        /// </summary>
        public static ShopMenuItem ComboItem() => new ShopMenuItem(new OnlineMenuProductResponseModel { Id = 123, DisplayName = "Breakfast combo", MenuFlowId = 7, Price = 8m });

        /// <summary>
        /// Every combo product belongs to flow 7; within a page, DisplayIndex sets the order, which
        /// differs from the order of the list (each page lists index 1 first or second as written).
        /// </summary>
        private static MenuFlowProduct ComboProduct(long productId, long plu, decimal price, int displayIndex, bool hasIngredients) =>
            new MenuFlowProduct { MenuFlowId = 7, ProductId = productId, Plu = plu, OriginalPrice = price, DisplayIndex = displayIndex, HasIngredients = hasIngredients };

        /// <summary>The snack page comes first in the service's list, the coffee page has the lower page number.</summary>
        public static MenuFlowDetailsModel Combo(decimal? overridePrice = 8m, int? snackMax = 1, bool hasIngredients = false) => new MenuFlowDetailsModel
        {
            MenuFlowId = 7, MenuFlowName = "Breakfast combo", OverridePrice = overridePrice,
            Pages = new[]
            {
                new MenuFlowPage { PageIdentifier = 2, PageNo = 2, PageName = "Pick a snack", PageMinQuantity = 1, PageMaxQuantity = snackMax,
                    Products = new[] { ComboProduct(201, 2001, 5m, 0, hasIngredients), ComboProduct(202, 2002, 9.5m, 1, false) } },
                new MenuFlowPage { PageIdentifier = 1, PageNo = 1, PageName = "Pick a coffee", PageMinQuantity = 1, PageMaxQuantity = 1,
                    Products = new[] { ComboProduct(102, 1002, 4.8m, 1, hasIngredients), ComboProduct(101, 1001, 4.5m, 0, hasIngredients) } },
            },
        };
    }
}
