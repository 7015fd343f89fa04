/*
 * Builds a cart from a customised product and a combo, then checks prices, change notifications
 * and the online order the cart becomes. It repeats the flow with menu and recipe data fetched
 * from the API, and finally checks the plain Cart core's find and remove rules. The two static
 * builders are shared with CartRulesTests, so changing their choices changes the totals asserted
 * there too. Menu items, recipes and PLU constants come from ShopMenu through the static using.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Product;
using Cart.Interfaces;
using NORRATEC.Tests.Services;
using Xunit;
using static NORRATEC.Tests.BusinessLogic.ShopMenu;

namespace NORRATEC.Tests.BusinessLogic
{
    public class CartTests
    {
        /// <summary>Large flat white, oat milk instead of full cream, no sugar, vanilla and two extra shots: 5.5 + 0.8 + 0.5 + 1.2.</summary>
        internal static ShopProduct CustomisedFlatWhite()
        {
            // Each step below picks a section by title and an ingredient by PLU or position, so a
            // missing or duplicated one throws from Single.
            var product = new ShopProduct(FlatWhiteRecipes(), FlatWhiteItem());
            // Large sets the 5.5 base price.
            product.SelectSizingOption(product.SizingOptions.Single(size => size.Name == "Large"));
            var milk = product.Sections.Single(section => section.Title == "Milk");
            product.IncreaseIngredientQuantity(milk, milk.Ingredients.Single(i => i.Plu == OatPlu));
            var sugar = product.Sections.Single(section => section.Title == "Sugar");
            // Toggling the only sugar ingredient takes it out, and it later appears as the single
            // removal in the online order.
            product.ToggleIngredient(sugar, sugar.Ingredients.Single());
            var syrups = product.Sections.Single(section => section.Title == "Syrups");
            product.IncreaseIngredientQuantity(syrups, syrups.Ingredients.Single(i => i.Plu == VanillaPlu));
            var shot = product.Extras.Ingredients.Single(i => i.Plu == ShotPlu);
            // Called twice to reach two extra shots, which show up as one addition with quantity
            // 2.
            product.IncreaseExtraIngredientQuantity(shot);
            product.IncreaseExtraIngredientQuantity(shot);
            return product;
        }

        internal static ShopCombo ComboWithFlatWhiteAndMuffin()
        {
            var combo = new ShopCombo(Combo(), ComboItem());
            // Each page gets one product: 101 on the coffee page and 201 on the snack page.
            foreach (var (page, productId) in new[] { ("Pick a coffee", 101L), ("Pick a snack", 201L) })
            {
                var pageModel = combo.Pages.Single(p => p.PageTitle == page);
                // SelectProduct returns false when it refuses a selection, so the assert catches a
                // page that rejects the product.
                Assert.True(pageModel.SelectProduct(pageModel.Products.Single(p => p.Id == productId)));
            }

            // Recalculated after the selections, so the totals asserted later reflect them.
            combo.RecalculateTotalPrice();
            return combo;
        }

        [Fact]
        public void Cart_of_a_customised_product_and_a_combo_totals_and_becomes_the_online_order()
        {
            var flatWhite = CustomisedFlatWhite();
            var combo = ComboWithFlatWhiteAndMuffin();
            var order = new ShopOrder();
            var changed = new List<string>();
            order.Cart.PropertyChanged += (_, e) => changed.Add(e.PropertyName);

            flatWhite.Quantity = 2;
            order.Cart.Add(flatWhite);
            order.Cart.Add(combo);
            // TotalPrice is per unit. One customised flat white costs 5.5 + 0.8 + 0.5 + 1.2 = 8.0,
            // and with quantity 2 it still reads 8.
            Assert.Equal(8.0m, flatWhite.TotalPrice);
            Assert.Equal(1004, flatWhite.Plu);
            Assert.True(flatWhite.IsSubmittable);
            Assert.Equal(8m, combo.TotalPrice);
            Assert.True(combo.IsCompleted);
            // The cart total is 2 × 8 for the flat whites plus 8 for the combo, which gives 24.
            Assert.Equal(24m, order.Cart.TotalPrice);
            // TotalCount sums quantities: two flat whites plus one combo.
            Assert.Equal(3, order.Cart.TotalCount);

            changed.Clear();
            // Changing an item's quantity after it is in the cart must raise the cart's TotalPrice
            // change, giving 3 × 8 + 8 = 32.
            flatWhite.Quantity = 3;
            Assert.Contains(nameof(NorratecCart<NorratecCartItem>.TotalPrice), changed);
            Assert.Equal(32m, order.Cart.TotalPrice);

            order.StartOrder(new ShopLocation(1, "Australia/Sydney", null), new NorratecOrderTypeModel(new TerminalLocationOrderTypeModel { Id = 1, TypeDescription = "Pickup" }));
            // The last argument is the redemption code that ends up in OrderRewardRedemptions.
            var online = order.GetOnlineOrder("Sam", 1000, 10, "WELCOME");

            // Only the flat white becomes an item, because the combo goes into MenuFlowActivations
            // instead.
            var item = Assert.Single(online.Items);
            // UnitPrice is the 5.5 size price, while Value covers the whole line: 3 × 8 = 24.
            Assert.Equal((1004L, 3, 5.5m, 24m), (item.PLU, item.Quantity, item.UnitPrice, item.Value.Value));
            var swap = Assert.Single(item.IngredientsChanges.Swaps);
            // The change from full cream to oat is reported as a swap, not as a removal plus an
            // addition.
            Assert.Equal((FullCreamPlu, OatPlu), (swap.OldPlu, swap.NewPlu));
            Assert.Equal(SugarPlu, Assert.Single(item.IngredientsChanges.Removals).IngredientPlu);
            // Additions keep the order in which they were made: vanilla, then the two shots.
            Assert.Equal(new[] { (VanillaPlu, 1m), (ShotPlu, 2m) }, item.IngredientsChanges.Additions.Select(a => (a.IngredientPlu, a.Qty)));
            var activation = Assert.Single(online.MenuFlowActivations);
            // The combo is activated as menu flow 7 at its total of 8.
            Assert.Equal((7, 8m), (activation.MenuFlowId, activation.Value));
            // The PLUs are sorted before comparing, so the order of the menu-flow items does not
            // matter.
            Assert.Equal(new[] { 1001L, 2001L }, activation.MenuFlowItems.Select(i => i.PLU).OrderBy(p => p));
            Assert.Equal((1, 1), (online.PickupLocation, online.OrderTypeId));
            Assert.Equal("WELCOME", Assert.Single(online.OrderRewardRedemptions).Arguments.RedemptionCode);
        }

        [Fact]
        public async Task A_flat_white_from_the_menu_with_a_milk_and_an_extra_is_submittable_and_ordered_at_the_carts_price()
        {
            var api = new Api();
            // The menu item for product 101 must appear exactly once across all pages.
            var menuItem = (await api.Menu.GetOnlineMenuAsync(1, DateTime.Today, CancellationToken.None)).Response.Pages.SelectMany(p => p.Products).Single(p => p.ProductId == 101);
            var recipes = (await api.Products.GetProductsWithIngredientsAsync(new long[] { 101 }, 1, CancellationToken.None)).Response;
            var product = new ShopProduct(recipes, new ShopMenuItem(menuItem));
            var milk = product.Sections.Single(section => section.Title == "Milk");
            product.IncreaseIngredientQuantity(milk, milk.Ingredients.Single(i => i.Name == "Oat"));
            product.IncreaseExtraIngredientQuantity(product.Extras.Ingredients.Single(i => i.Name == "Extra shot"));
            var order = new ShopOrder();
            order.Cart.Add(product);
            // This time zone id is in Windows form, unlike the IANA id used in the test above.
            order.StartOrder(new ShopLocation(1, "AUS Eastern Standard Time", null), new NorratecOrderTypeModel(new TerminalLocationOrderTypeModel { Id = 1, TypeDescription = "Pickup" }));

            // The order goes to the server without a redemption code.
            var created = await api.Orders.CreateOnlineOrderAsync(order.GetOnlineOrder("Ada", null, 10));

            Assert.True(product.IsSubmittable);
            // The fetched recipes price it at 4.5 base, 0.3 for oat and 0.4 for the extra shot.
            Assert.Equal(4.5m + 0.3m + 0.4m, order.Cart.TotalPrice);
            // The server's final total must equal the cart's total.
            Assert.Equal(order.Cart.TotalPrice, created.Response.TotalSaleValueFinal);
        }

        [Fact]
        public void Cart_core_finds_and_removes_the_earliest_match_only()
        {
            // Uses the generic Cart core directly. global:: resolves Cart from the root namespace.
            var cart = new global::Cart.Core.Cart<ICartItem>();
            var first = new ShopProduct(MuffinItem());
            var second = new ShopProduct(MuffinItem());
            // Two separate muffins with the same menu id, then a combo, all added in one call.
            cart.Add(new ICartItem[] { first, second, ComboWithFlatWhiteAndMuffin() });

            Assert.Same(first, cart.Get(item => item.OnlineMenuItemId == 201));
            // Remove takes out only the first match, leaving the second muffin and the combo.
            cart.Remove(item => item.OnlineMenuItemId == 201);
            Assert.Equal(2, cart.Count);
            Assert.Same(second, cart.Get(item => item.OnlineMenuItemId == 201));
            // The combo is recognised through ICartMenuFlow.
            Assert.True(cart.Any(item => item is ICartMenuFlow));
            cart.Clear();
            Assert.False(cart.Any());
        }
    }
}
