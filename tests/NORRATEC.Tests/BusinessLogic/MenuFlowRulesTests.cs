/*
 * Tests the menu-flow page rules of ShopCombo and the NorratecCart rules for replacing items and
 * raising change notifications. The combo tests cover page order, selection limits, pricing
 * without an override price, per-selection counting of customisable products and refusal of bad
 * input. The cart test checks that replacing keeps an item's position and that items taken out of
 * the cart stop affecting its totals. Fixtures come from ShopMenu and from CartTests' two
 * builders.
 */
using System;
using System.ComponentModel;
using System.Linq;
using BusinessLogic.Core.Models;
using Xunit;
using static NORRATEC.Tests.BusinessLogic.ShopMenu;

namespace NORRATEC.Tests.BusinessLogic
{
    public class MenuFlowRulesTests
    {
        [Fact]
        public void Pages_are_ordered_required_first_then_by_number_and_limit_their_choices()
        {
            // overridePrice: null makes the combo price the sum of its chosen products.
            var combo = new ShopCombo(Combo(overridePrice: null), ComboItem());
            // The required coffee page comes before the snack page.
            Assert.Equal(new[] { "Pick a coffee", "Pick a snack" }, combo.Pages.Select(p => p.PageTitle));
            var coffee = combo.Pages[0];
            Assert.False(combo.IsCompleted);
            Assert.Equal(1, coffee.RequiredToComplete);

            Assert.True(coffee.SelectProduct(coffee.Products.Single(p => p.Id == 101)));
            // The coffee page requires one product, so a second selection returns false and 101
            // stays the only choice.
            Assert.False(coffee.SelectProduct(coffee.Products.Single(p => p.Id == 102)));
            Assert.True(coffee.IsCompleted);
            Assert.Equal(new[] { 101L }, coffee.SelectedProducts.Select(p => p.Id));

            // without an override price the chosen products are paid at their own price
            Assert.True(combo.Pages[1].SelectProduct(combo.Pages[1].Products.Single(p => p.Id == 202)));
            combo.RecalculateTotalPrice();
            // The flat white at 4.5 plus product 202 at 9.5 gives 14.
            Assert.Equal(4.5m + 9.5m, combo.TotalPrice);

            // Taking out the only coffee makes the page, and with it the combo, incomplete again.
            coffee.UnselectProduct(coffee.SelectedProducts.Single());
            Assert.Empty(coffee.SelectedProducts);
            Assert.False(combo.IsCompleted);
        }

        [Fact]
        public void A_customisable_product_is_counted_once_per_selection()
        {
            // snackMax: 3 lets the snack page take up to three products, and hasIngredients makes
            // the coffee customisable.
            var combo = new ShopCombo(Combo(snackMax: 3, hasIngredients: true), ComboItem());
            var coffee = combo.Pages.Single(p => p.PageTitle == "Pick a coffee");
            var flatWhite = coffee.Products.Single(p => p.Id == 101);
            Assert.True(flatWhite.CanCustomize);

            Assert.True(coffee.SelectProduct(flatWhite));

            // A customisable product selected once counts as a single unit on its page.
            Assert.Equal(1, flatWhite.Quantity);
            Assert.Equal(1, coffee.ProductsQuantity);
            Assert.True(coffee.IsCompleted);

            var snack = combo.Pages.Single(p => p.PageTitle == "Pick a snack");
            var muffin = snack.Products.Single(p => p.Id == 201);
            // Three muffins fill the page. Decreasing once leaves 2, and adding two more would
            // pass the maximum of 3.
            snack.SelectProduct(muffin, 3);
            snack.DecreaseProductQuantity(muffin);
            Assert.Equal(2, muffin.Quantity);
            Assert.False(snack.CanAddMoreProducts(2));
        }

        [Fact]
        public void A_preset_product_left_unselected_can_be_lowered_to_nothing()
        {
            var details = Combo();
            // The first product of the first details page is the snack page's muffin, and it
            // starts at quantity 1. That completes the page without any selection.
            details.Pages.First().Products.First().Quantity = 1;
            var snack = new ShopCombo(details, ComboItem()).Pages.Single(p => p.PageTitle == "Pick a snack");
            var muffin = snack.Products.Single(p => p.Id == 201);
            Assert.True(snack.IsCompleted);

            // The preset can be lowered to 0 without ever being selected, which leaves the page
            // incomplete.
            snack.DecreaseProductQuantity(muffin);

            Assert.Equal(0, muffin.Quantity);
            Assert.False(snack.IsCompleted);
        }

        [Fact]
        public void Products_of_another_page_and_empty_quantities_are_refused()
        {
            var combo = new ShopCombo(Combo(), ComboItem());
            var coffee = combo.Pages[0];
            var muffin = combo.Pages[1].Products[0];

            // A product from another page throws ArgumentException rather than returning false.
            Assert.Throws<ArgumentException>(() => coffee.SelectProduct(muffin));
            // A zero quantity is refused in the same way.
            Assert.Throws<ArgumentException>(() => coffee.SelectProduct(coffee.Products[0], 0));
            Assert.Throws<ArgumentNullException>(() => coffee.UnselectProduct(null));
        }
    }

    public class CartRulesTests
    {
        [Fact]
        public void Replacing_keeps_the_position_and_removed_items_stop_moving_the_totals()
        {
            var cart = new NorratecCart<NorratecCartItem>();
            var muffin = new ShopProduct(MuffinItem());
            var combo = CartTests.ComboWithFlatWhiteAndMuffin();
            var flatWhite = CartTests.CustomisedFlatWhite();
            // The cart starts with a muffin at quantity 1, followed by the combo.
            cart.Add(muffin);
            cart.Add(combo);
            Assert.Equal(1, muffin.Quantity);

            // The flat white takes the muffin's first place, so the total is 8 for the flat white
            // plus 8 for the combo, giving 16.
            cart.ReplaceItemWith(muffin, flatWhite);
            Assert.Equal(new NorratecCartItem[] { flatWhite, combo }, cart.Items.ToArray());
            Assert.Equal(16m, cart.TotalPrice);

            var raised = 0;
            cart.PropertyChanged += (_, e) => raised += e.PropertyName == nameof(cart.TotalPrice) ? 1 : 0;
            // The replaced muffin no longer raises TotalPrice changes on the cart.
            muffin.Quantity = 4;
            Assert.Equal(0, raised);
            // The flat white at quantity 2 raises exactly one change, and the total becomes 2 × 8
            // + 8 = 24.
            flatWhite.Quantity = 2;
            Assert.Equal(1, raised);
            Assert.Equal(24m, cart.TotalPrice);

            // Replacing the muffin, which is no longer in the cart, must leave the item count at
            // 2.
            cart.ReplaceItemWith(muffin, combo);
            Assert.Equal(2, cart.Items.Count);
            cart.Clear();
            // Clearing resets both the price and the count to zero.
            Assert.Equal((0m, 0), (cart.TotalPrice, cart.TotalCount));
        }
    }
}
