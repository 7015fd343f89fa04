using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.MenuFlow;
using ApiService.DTO.OnlineMenu;
using ApiService.DTO.Product;

namespace NORRATEC.Tests.BusinessLogic
{
    /// <summary>
    /// Menu data as the services hand it over: a flat white in two sizes (milk choice, optional
    /// sugar, syrups, paid extra shots), a muffin without a recipe and a breakfast combo.
    /// </summary>
    internal static class ShopMenu
    {
        public const long FullCreamPlu = 9002, OatPlu = 9003, SugarPlu = 9010, VanillaPlu = 9021, CaramelPlu = 9022, ShotPlu = 9001;

        public static ProductSizeOption[] Sizes() => new[]
        {
            new ProductSizeOption { SizeName = "Regular", ProductId = 101, Plu = 1001, Price = 4.5m, SizingOptionAvailability = ProductSizingOptionAvailability.Available },
            new ProductSizeOption { SizeName = "Large", ProductId = 104, Plu = 1004, Price = 5.5m, SizingOptionAvailability = ProductSizingOptionAvailability.Available },
        };

        public static ProductRecipeModel FlatWhiteRecipe(long productId = 101, long plu = 1001, decimal price = 4.5m, int extrasMax = 3) => new ProductRecipeModel
        {
            ProductId = productId,
            Plu = plu,
            ProductName = "Flat White",
            Price = price,
            ProductSizeOptions = Sizes(),
            DefaultIngredients = new[]
            {
                new ProductRecipeDefaultIngredientModel
                {
                    IsRequired = true,
                    DisplayName = "Milk",
                    Options = new[]
                    {
                        new ProductRecipeDefaultIngredientOptionModel { IsDefault = true, IngredientPlu = FullCreamPlu, IngredientName = "Full cream", ExtraPrice = 0m },
                        new ProductRecipeDefaultIngredientOptionModel { IngredientPlu = OatPlu, IngredientName = "Oat", ExtraPrice = 0.8m },
                    },
                },
                new ProductRecipeDefaultIngredientModel
                {
                    DisplayName = "Sugar",
                    Options = new[] { new ProductRecipeDefaultIngredientOptionModel { IsDefault = true, IngredientPlu = SugarPlu, IngredientName = "Sugar", ExtraPrice = 0m } },
                },
            },
            OptionalIngredientsGroups = new[]
            {
                new ProductRecipeOptionalIngredientGroupModel
                {
                    DisplayName = "Syrups",
                    MaxCount = 2,
                    Options = new[]
                    {
                        new ProductRecipeOptionalIngredientGroupOptionModel { IngredientPlu = VanillaPlu, IngredientName = "Vanilla", ExtraPrice = 0.5m },
                        new ProductRecipeOptionalIngredientGroupOptionModel { IngredientPlu = CaramelPlu, IngredientName = "Caramel", ExtraPrice = 0.5m },
                    },
                },
                new ProductRecipeOptionalIngredientGroupModel
                {
                    DisplayName = "",
                    MaxCount = extrasMax,
                    Options = new[]
                    {
                        new ProductRecipeOptionalIngredientGroupOptionModel { IngredientPlu = ShotPlu, IngredientName = "Extra shot", ExtraPrice = 0.6m },
                        new ProductRecipeOptionalIngredientGroupOptionModel { IngredientPlu = 9030, IngredientName = "Marshmallow", ExtraPrice = 0.3m, ExclusionState = ProductExclusionState.SoldOut },
                    },
                },
            },
        };

        public static IEnumerable<ProductRecipeModel> FlatWhiteRecipes() => new[] { FlatWhiteRecipe(), FlatWhiteRecipe(104, 1004, 5.5m) };

        public static ShopMenuItem FlatWhiteItem() => new ShopMenuItem(new OnlineMenuProductResponseModel
        {
            Id = 111, DisplayName = "Flat White", ProductId = 101, Plu = 1001, Price = 4.5m, HasSizeOptions = true, ProductSizeOptions = Sizes(),
        });

        public static ShopMenuItem MuffinItem() => new ShopMenuItem(new OnlineMenuProductResponseModel
        {
            Id = 121, DisplayName = "Blueberry Muffin", ProductId = 201, Plu = 2001, Price = 5m,
        });

        public static ShopMenuItem ComboItem() => new ShopMenuItem(new OnlineMenuProductResponseModel
        {
            Id = 123, DisplayName = "Breakfast combo", MenuFlowId = 7, Price = 8m,
        });

        public static MenuFlowDetailsModel Combo(decimal? overridePrice = 8m, int? snackMax = 1, bool hasIngredients = false) => new MenuFlowDetailsModel
        {
            MenuFlowId = 7,
            MenuFlowName = "Breakfast combo",
            OverridePrice = overridePrice,
            Pages = new[]
            {
                new MenuFlowPage
                {
                    PageIdentifier = 2, PageNo = 2, PageName = "Pick a snack", PageMinQuantity = 1, PageMaxQuantity = snackMax,
                    Products = new[]
                    {
                        new MenuFlowProduct { MenuFlowId = 7, ProductId = 201, ProductName = "Blueberry Muffin", Plu = 2001, OriginalPrice = 5m, DisplayIndex = 0, HasIngredients = hasIngredients },
                        new MenuFlowProduct { MenuFlowId = 7, ProductId = 202, ProductName = "Ham Toastie", Plu = 2002, OriginalPrice = 9.5m, DisplayIndex = 1 },
                    },
                },
                new MenuFlowPage
                {
                    PageIdentifier = 1, PageNo = 1, PageName = "Pick a coffee", PageMinQuantity = 1, PageMaxQuantity = 1,
                    Products = new[]
                    {
                        new MenuFlowProduct { MenuFlowId = 7, ProductId = 102, ProductName = "Latte", Plu = 1002, OriginalPrice = 4.8m, DisplayIndex = 1, HasIngredients = hasIngredients },
                        new MenuFlowProduct { MenuFlowId = 7, ProductId = 101, ProductName = "Flat White", Plu = 1001, OriginalPrice = 4.5m, DisplayIndex = 0, HasIngredients = hasIngredients },
                    },
                },
            },
        };

        public static T Ingredient<T>(IEnumerable<T> items, System.Func<T, long> plu, long wanted) => items.Single(x => plu(x) == wanted);
    }
}
