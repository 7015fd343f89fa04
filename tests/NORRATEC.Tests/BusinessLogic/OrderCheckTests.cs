/*
 * Checks the order-check service against the menus a test Shop serves for its venues. A cart
 * matching the menu passes; sold-out or off-menu items fail it, lines marked free are skipped,
 * stock is used up by repeated lines, and an unreachable server gives a failed result. Each test
 * builds its own Shop, disposed when the test ends, and reads the venue through VenueAsync before
 * calling ValidateAsync. Response holds the verdict, while IsSuccess and Exception report whether
 * the call itself went through.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.OnlineMenu;
using Cart.Interfaces;
using Xunit;
using NORRATEC.Tests.Services;
using static NORRATEC.Tests.BusinessLogic.ShopMenu;

namespace NORRATEC.Tests.BusinessLogic
{
    public class OrderCheckTests
    {
        /// <summary>
        /// A shared shorthand so the calls end in "None"; no test here cancels.
        /// </summary>
        private static readonly CancellationToken None = CancellationToken.None;

        /// <summary>The venue as the locations service reports it.</summary>
        private static async Task<ShopLocation> VenueAsync(Shop shop, int locationNo)
        {
            // Single throws when the venue number is listed zero times or more than once, so a
            // wrong number fails the test at setup rather than with a misleading verdict.
            var location = (await shop.Api.Locations.GetLocationsAsync(None)).Response.Single(x => x.LocationNo == locationNo);
            // Only the number, time zone and ordering hours come from the service; the other
            // ShopLocation arguments keep their constructor defaults (0 to 7 days ahead, zero
            // buffers).
            return new ShopLocation(location.LocationNo, location.TimeZoneId, location.OrderingTimeInfo);
        }

        [Fact]
        public async Task A_cart_matching_the_venues_menu_passes()
        {
            using var shop = new Shop();
            var city = await VenueAsync(shop, 1);
            // One line of each kind (a product from CartTests, a plain muffin and a combo), so all
            // of them are matched against venue 1's menu in one call.
            ICartItem[] cart = { CartTests.CustomisedFlatWhite(), new ShopProduct(MuffinItem()), CartTests.ComboWithFlatWhiteAndMuffin() };

            // A time an hour from now is passed here; the other tests pass null.
            var result = await shop.OrderCheck.ValidateAsync(cart, city, DateTime.Now.AddHours(1), None);

            // The response code is the failure message, so a failed call shows why.
            Assert.True(result.IsSuccess, result.ResponseCode.ToString());
            Assert.True(result.Response);
        }

        [Fact]
        public async Task Sold_out_or_missing_items_fail_the_check_but_free_products_are_not_checked()
        {
            using var shop = new Shop();
            var harbour = await VenueAsync(shop, 2);
            var soldOutMuffin = new ShopProduct(MuffinItem());

            // At venue 2 the muffin is expected to be sold out, so this cart fails although the
            // flat white alone would pass.
            Assert.False((await shop.OrderCheck.ValidateAsync(new ICartItem[] { new ShopProduct(FlatWhiteItem()), soldOutMuffin }, harbour, null, None)).Response);
            // A combo line fails at venue 2 as well.
            Assert.False((await shop.OrderCheck.ValidateAsync(new ICartItem[] { CartTests.ComboWithFlatWhiteAndMuffin() }, harbour, null, None)).Response);
            // Setting FreeProductId on the same muffin object makes the check skip that line, so
            // the otherwise identical cart now passes.
            soldOutMuffin.FreeProductId = 1;
            Assert.True((await shop.OrderCheck.ValidateAsync(new ICartItem[] { new ShopProduct(FlatWhiteItem()), soldOutMuffin }, harbour, null, None)).Response);
        }

        [Fact]
        public async Task An_item_on_two_menu_pages_counts_once_so_an_item_off_the_menu_fails_the_check()
        {
            using var shop = new Shop();
            var city = await VenueAsync(shop, 1);
            var latte = new ShopProduct(new ShopMenuItem(new OnlineMenuProductResponseModel { Id = 112, DisplayName = "Latte", ProductId = 102, Plu = 1002, Price = 4.8m }));
            var scone = new ShopProduct(new ShopMenuItem(new OnlineMenuProductResponseModel { Id = 124, DisplayName = "Scone", ProductId = 203, Plu = 2003, Price = 4m }));

            // Going by the test name, an item listed on two menu pages is counted once, and one of
            // these hand-built lines is off venue 1's menu, so the whole cart fails.
            Assert.False((await shop.OrderCheck.ValidateAsync(new ICartItem[] { latte, scone }, city, null, None)).Response);
        }

        [Fact]
        public async Task Limited_stock_is_used_up_by_repeated_items()
        {
            using var shop = new Shop();
            var city = await VenueAsync(shop, 1);
            // Thirteen separate muffin lines, so the check has to add up repeats across lines.
            var muffins = Enumerable.Range(0, 13).Select(_ => (ICartItem)new ShopProduct(MuffinItem())).ToArray();

            // Twelve pass and thirteen fail, so venue 1 is expected to hold exactly twelve
            // muffins; Take leaves the array unchanged, so the next call sees all thirteen.
            Assert.True((await shop.OrderCheck.ValidateAsync(muffins.Take(12), city, null, None)).Response);
            Assert.False((await shop.OrderCheck.ValidateAsync(muffins, city, null, None)).Response);
        }

        [Fact]
        public async Task An_unreachable_server_fails_the_check()
        {
            // ClosedUrl makes every call of this shop miss the server.
            using var shop = new Shop(Api.ClosedUrl());
            // The venue is built by hand, since VenueAsync would itself need the server; its
            // ordering hours are null.
            var city = new ShopLocation(1, "AUS Eastern Standard Time", null);

            var result = await shop.OrderCheck.ValidateAsync(new ICartItem[] { new ShopProduct(MuffinItem()) }, city, null, None);

            // The failure comes back inside the result, with the exception attached, instead of
            // being thrown.
            Assert.False(result.IsSuccess);
            Assert.NotNull(result.Exception);
        }
    }
}
