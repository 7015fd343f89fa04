/*
 * Pins the pricing and choice rules of a configurable product built from ShopMenu's flat white
 * recipes. The rules covered are the price-change modes, single-select sections that swap their
 * choice, multi-select sections and extras that stop at their maximum, required sections,
 * resetting, switching size, reward products and free copies. Each test builds a fresh
 * ShopProduct, finds sections by title and ingredients by PLU, and compares decimal prices worked
 * out from the menu prices.
 */
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using ApiService.DTO.Rewards;
using BusinessLogic.Core.Extensions;
using BusinessLogic.Core.Models.Rewards;
using Xunit;
using static NORRATEC.Tests.BusinessLogic.ShopMenu;

namespace NORRATEC.Tests.BusinessLogic
{
    public class ProductRulesTests
    {
        /// <summary>
        /// From a price of 20: NoChange keeps 20, Dollar takes 5 off to give 15, NewDollar replaces
        /// the price with 5, and Percentage 10 takes ten percent off to give 18.
        /// </summary>
        [Theory]
        [InlineData(PriceChangeMode.NoChange, 5, 20)]
        [InlineData(PriceChangeMode.Dollar, 5, 15)]
        [InlineData(PriceChangeMode.NewDollar, 5, 5)]
        [InlineData(PriceChangeMode.Percentage, 10, 18)]
        public void Price_change_modes(PriceChangeMode mode, int value, int expected) =>
            Assert.Equal(expected, 20m.RecalculateUsingPriceChangeValue(mode, value));

        [Fact]
        public void Single_select_swaps_multi_select_stops_at_its_maximum_and_extras_count_units()
        {
            var product = new ShopProduct(FlatWhiteRecipes(), FlatWhiteItem());
            var milk = product.Sections.Single(s => s.Title == "Milk");
            var syrups = product.Sections.Single(s => s.Title == "Syrups");

            // Milk holds a single choice, so picking oat replaces the full cream default.
            product.IncreaseIngredientQuantity(milk, milk.Ingredients.Single(i => i.Plu == OatPlu));
            Assert.Equal(new[] { OatPlu }, milk.SelectedIngredients.Select(i => i.Plu));

            // Each syrup is pressed twice, four presses in all, but the count stops at the group's
            // MaxCount of 2.
            foreach (var syrup in syrups.Ingredients.Concat(syrups.Ingredients))
            {
                product.IncreaseIngredientQuantity(syrups, syrup);
            }

            Assert.Equal(2, syrups.SelectedIngredients.Sum(i => i.Quantity));

            // the sold-out extra is not offered; three units fill the extras
            var shot = Assert.Single(product.Extras.Ingredients);
            // Five presses stop at 3, the MaxCount of the unnamed extras group.
            for (var i = 0; i < 5; i++) product.IncreaseExtraIngredientQuantity(shot);
            Assert.Equal(3, shot.Quantity);
            Assert.False(product.Extras.CanAddMore);

            // Regular 4.5, plus oat 0.8, two syrups at 0.5 (1) and three shots at 0.6 (1.8), gives
            // 8.1; IngredientsPrice is the same sum without the base price.
            Assert.Equal(4.5m + 0.8m + 1m + 1.8m, product.TotalPrice);
            Assert.Equal(0.8m + 1m + 1.8m, product.IngredientsPrice);
        }

        [Fact]
        public void Required_section_left_empty_makes_the_product_not_submittable()
        {
            var product = new ShopProduct(FlatWhiteRecipes(), FlatWhiteItem());
            var milk = product.Sections.Single(s => s.Title == "Milk");
            var sugar = product.Sections.Single(s => s.Title == "Sugar");

            // Sugar is not required, so toggling its only option keeps the product submittable.
            product.ToggleIngredient(sugar, sugar.Ingredients.Single());
            Assert.True(product.IsSubmittable);
            // Toggling the full cream default off leaves the required Milk section empty.
            product.ToggleIngredient(milk, milk.Ingredients.Single(i => i.IsDefault));
            Assert.False(product.IsSubmittable);
            product.ToggleIngredient(milk, milk.Ingredients.Single(i => i.Plu == OatPlu));
            Assert.True(product.IsSubmittable);
        }

        [Fact]
        public void A_reset_section_holds_only_its_in_stock_defaults_and_takes_new_choices()
        {
            var recipes = FlatWhiteRecipes().ToList();
            // Marks full cream sold out in the Regular recipe before the product is built.
            recipes[0].DefaultIngredients.First().Options.First().ExclusionState = ProductExclusionState.SoldOut;
            var product = new ShopProduct(recipes, FlatWhiteItem());
            var milk = product.Sections.Single(s => s.Title == "Milk");
            var syrups = product.Sections.Single(s => s.Title == "Syrups");
            product.IncreaseIngredientQuantity(milk, milk.Ingredients.Single(i => i.Plu == OatPlu));
            product.IncreaseIngredientQuantity(syrups, syrups.Ingredients[0]);
            product.IncreaseIngredientQuantity(syrups, syrups.Ingredients[0]);

            // Reset keeps only in-stock defaults: full cream is sold out, so Milk ends empty, and
            // Syrups has no defaults, so both sections are priced 0.
            milk.Reset();
            syrups.Reset();

            Assert.Empty(milk.SelectedIngredients);
            Assert.Equal((0m, 0m), (milk.TotalPrice, syrups.TotalPrice));
            // After the reset the syrup count starts from zero, so a new choice is taken.
            product.IncreaseIngredientQuantity(syrups, syrups.Ingredients[1]);
            Assert.Equal(1, syrups.Ingredients[1].Quantity);
        }

        [Fact]
        public void A_reward_product_is_made_from_a_recipe_without_sizes()
        {
            var reward = new NorratecProductReward(new MemberProductRewardModel { RewardId = "R1", Plu = 2001, ProductId = 201 });

            var product = new ShopProduct(new ProductRecipeModel { ProductId = 201, Plu = 2001, ProductName = "Blueberry Muffin", Price = 5m }, reward);

            // The PLU is the recipe's and reward's 2001, and the product has no kilojoule value.
            Assert.Equal((2001L, (decimal?)null), (product.Plu, product.Kilojoules));
        }

        [Fact]
        public void Sections_of_another_size_or_product_are_ignored()
        {
            var product = new ShopProduct(FlatWhiteRecipes(), FlatWhiteItem());
            var regularSyrups = product.Sections.Single(s => s.Title == "Syrups");
            // After switching to Large, the Regular sections taken above no longer belong to the
            // product.
            product.SelectSizingOption(product.SizingOptions.Single(s => s.Name == "Large"));

            // A press on the stale Regular section changes nothing: its quantity stays 0 and the
            // total is Large's base price of 5.5.
            product.IncreaseIngredientQuantity(regularSyrups, regularSyrups.Ingredients[0]);

            Assert.Equal(0, regularSyrups.Ingredients[0].Quantity);
            Assert.Equal(5.5m, product.TotalPrice);
            // Exactly one size is selected after the switch.
            Assert.Single(product.SizingOptions, s => s.IsSelected);
        }

        [Fact]
        public void A_free_copy_keeps_the_choices_and_costs_nothing()
        {
            var original = CartTests.CustomisedFlatWhite();

            // The free copy keeps the Large PLU (1004) and two extra shots at a total of 0, while
            // the original still costs 8.
            var copy = original.Copy(isFree: true);

            Assert.Equal(0m, copy.TotalPrice);
            Assert.Equal(1004, copy.Plu);
            // The copy's selected size is found among its own sizing options and is marked
            // selected.
            Assert.Contains(copy.SelectedSizingOption, copy.SizingOptions);
            Assert.True(copy.SelectedSizingOption.IsSelected);
            Assert.Equal(2, copy.Extras.Ingredients.Single(i => i.Plu == ShotPlu).Quantity);
            Assert.Equal(8m, original.TotalPrice);

            var paidCopy = original.Copy(isFree: false);
            Assert.Equal(8m, paidCopy.TotalPrice);
            // A shot added to the paid copy leaves the original at 8, so changes to a copy do not
            // reach the original.
            paidCopy.IncreaseExtraIngredientQuantity(paidCopy.Extras.Ingredients.Single());
            Assert.Equal(8m, original.TotalPrice);
        }
    }
}
