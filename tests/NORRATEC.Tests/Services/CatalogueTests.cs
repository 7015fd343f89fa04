/*
 * Exercises the catalogue-side clients of Api and pins the exact data each call returns: locations
 * with their weekly hours and lookups, the loyalty app's content and contact form, and menus,
 * products, menu flows and tags. Most tests build an Api with no address and only read data. One
 * test starts its own backend with a controllable clock and moves that clock between requests to
 * check the open-now flag.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.DTO.Enums;
using ApiService.DTO.LoyaltyApp;
using ApiService.DTO.Product;
using ApiService.Services;
using ApiService.Services.Assignments;
using ApiService.Services.Subjects;
using Backend;
using Xunit;

namespace NORRATEC.Tests.Services
{
    public class CatalogueTests
    {
        /// <summary>
        /// Shared alias, so every call can pass a token that is never cancelled.
        /// </summary>
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public async Task Locations_opening_hours_and_lookups()
        {
            var api = new Api();

            var locations = (await api.Locations.GetLocationsAsync(None)).Response.ToList();
            var monday = new DateTime(2024, 5, 6);
            // Asks for one week of hours for the first location, starting on a Monday. A week
            // gives seven daily entries, one per date, so the Monday entry can be found by its
            // Date.
            var hours = (await api.Locations.GetLocationOpeningHoursAsync(locations[0].LocationNo, None, monday, DurationEnum.Week)).Response.Items.ToList();
            // Only locations whose online ordering is Available come back: two of the three, keyed
            // by location number.
            var open = await api.Locations.GetLocationLookupAsync(None, OnlineOrderingStatus.Available);
            var venues = await api.Locations.GetVenueLookupAsync(None);

            Assert.Equal(3, locations.Count);
            Assert.Equal(7, hours.Count);
            Assert.Equal(new TimeSpan(6, 30, 0), hours.First(x => x.Date == monday).OpeningTime);
            // The keys are sorted before comparing, so the order of the dictionary keys is not
            // part of the check.
            Assert.Equal(new[] { 1L, 2L }, open.Response.Keys.OrderBy(x => x));
            Assert.Equal("City venue", venues.Response[1]);
        }

        /// <summary>
        /// Test clock whose current instant the test sets. Only GetUtcNow is overridden, so
        /// everything else about time, including the local zone, comes from TimeProvider's
        /// defaults.
        /// </summary>
        private sealed class Clock : TimeProvider
        {
            public DateTimeOffset Now { get; set; }

            public override DateTimeOffset GetUtcNow() => Now;
        }

        [Fact]
        public async Task A_location_is_open_now_by_its_hours_in_its_own_time_zone_at_each_request()
        {
            // Monday 23:30 UTC is Tuesday 09:30 in Sydney
            var clock = new Clock { Now = new DateTimeOffset(2024, 5, 6, 23, 30, 0, TimeSpan.Zero) };
            // Port 0 lets the system pick a free port, so the real address is read back from the
            // server. await using stops the server when the test ends.
            await using var backend = BackendServer.Start("http://127.0.0.1:0", clock: clock);
            var api = new Api(BackendServer.Address(backend) + "/api/");

            Assert.Equal(new[] { true, true, false }, (await api.Locations.GetLocationsAsync(None)).Response.Select(x => x.IsOpenNow));
            // Tuesday 15:30 in Sydney: the kiosk closed at 15:00
            clock.Now = clock.Now.AddHours(6);
            // The same server answers both requests, so the flags can differ only if IsOpenNow is
            // worked out from the clock on each request. The check also relies on locations coming
            // back in a stable order.
            Assert.Equal(new[] { true, false, false }, (await api.Locations.GetLocationsAsync(None)).Response.Select(x => x.IsOpenNow));
        }

        [Fact]
        public async Task Loyalty_app_content_and_contact_form()
        {
            var api = new Api();
            var app = api.LoyaltyApp;

            Assert.Equal("1.0.0", (await app.GetLoyaltyAppAsync(None)).Response.MinimumDroidVersion);
            Assert.NotNull((await app.GetAppSettingsAsync(None)).Response);
            // Among the supported countries, the one marked default must carry phone prefix 61.
            Assert.Contains((await app.GetSupportedCountriesAsync(None)).Response, x => x.IsDefault && x.PhonePrefix == 61);
            Assert.Single((await app.GetSocialMediaSettingsAsync(None)).Response);
            Assert.Equal(2, (await app.GetIntroductionPagesAsync(None)).Response.Items.Count());
            Assert.Equal(new[] { 1, 2 }, (await app.GetPromotionsAsync(None, locationNo: 2)).Response.Items.Select(x => x.Id));
            Assert.Equal(2, (await app.GetVirtualBrandsAsync(None)).Response.Count());
            // Location 2 offers a single order type, while the ordering client lists two across
            // all locations.
            Assert.Single((await app.GetOrderTypesAsync(2, None)).Response);
            Assert.Single((await app.GetLoyaltyProgramsAsync(None)).Response);
            var reason = (await app.GetLoyaltyAppReasonsAsync(None)).Response.First();
            Assert.True((await app.AddContactFormEntryAsync(new ContactFormEntryModel { ReasonId = reason.Id, Email = "a@b.test", Message = "Hi" })).Response);
            Assert.Equal(8, (await app.GetMemberSignUpPolicyAsync(None)).Response.PasswordPolicy.MinLength);

            // Reads the password policy through a hand-wired subject and assignment built on the
            // Api's shared handler and semaphores, instead of through the loyalty app client
            // directly.
            var policy = new MemberSignUpPolicyService(new MemberSignUpPolicyAssignment(new MemberSignUpPolicySubject(), api.Handler, api.Semaphores, app));
            Assert.Equal(1, (await policy.GetPasswordPolicyAsync(None)).NumeralCount);
        }

        [Fact]
        public async Task Menu_products_menu_flows_and_tags()
        {
            var api = new Api();

            var menu = (await api.Menu.GetOnlineMenuAsync(1, DateTime.Today, None)).Response;
            // Location 2's menus are asked for with includePrices false, and exactly one is
            // expected. Its products then carry a null price, unlike the priced menu of location
            // 1.
            var kiosk = (await api.Menu.GetOnlineMenusAsync(2, DateTime.Today, None, includePrices: false)).Response.Single();
            var product = (await api.Products.GetProductAsync(101, None)).Response;
            var recipes = (await api.Products.GetProductsWithIngredientsAsync(new long[] { 101, 102 }, 1, None)).Response;
            var ingredients = (await api.Products.GetProductRecipeIngredientAsync(101, None)).Response.Items;
            // A filtered, paged lookup: the filter latte on page 1 of size 10 matches only product
            // 102.
            var lookup = (await api.Products.GetProductLookupAsync(new ProductLookupRequestModel { Filter = "latte", PageNo = 1, PageSize = 10 }, None)).Response;
            var names = (await api.Products.GetProductLookupAsync(None, excludeSystemProducts: true)).Response;
            var categories = (await api.Products.GetProductCategoriesAsync(None)).Response;
            var flow = (await new MenuFlowService(api.Handler).GetMenuFlowDetailsAsync(7, 1, None)).Response;
            var tags = (await new TagsService(api.Handler).GetTagsUsedWithLocationsAsync(None)).Response;

            Assert.Equal(4.5m, menu.Pages.First().Products.First().Price);
            Assert.Null(kiosk.Pages.Single().Products.First().Price);
            Assert.Equal(1001, product.PLU);
            Assert.Equal(new long[] { 101, 102 }, recipes.Select(x => x.ProductId));
            Assert.Equal(2, ingredients.Count());
            Assert.Equal(102, lookup.Single().Id);
            Assert.DoesNotContain(999L, names.Keys);
            Assert.Contains(categories, x => x.Id == 1 && x.Description == "Coffee");
            Assert.Equal(2, flow.Pages.Count());
            Assert.Equal(2, tags.UngroupedTags.Count());
        }
    }
}
