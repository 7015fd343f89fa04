/*
 * Checks the plain interface models by building each one directly and inspecting its output, so
 * the tests share no state. The geolocation flag needs all three of its inputs to be true. The
 * cart payload is checked for its exact JSON shape. Analytics event names are checked for
 * uniqueness and for how an undefined member is handled. A purchase event is flattened into named
 * parameters, with a nested parameter list for each item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using NORRATEC.Interfaces.Models.Analytics;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Models.TaguchiModels;
using Xunit;

namespace NORRATEC.Tests.Interfaces
{
    public class InterfacesModelsTests
    {
        /// <summary>
        /// Each false row flips exactly one input, so a pass shows that each of the three is
        /// required on its own.
        /// </summary>
        [Theory]
        [InlineData(true, true, true, true)]
        [InlineData(false, true, true, false)]
        [InlineData(true, false, true, false)]
        [InlineData(true, true, false, false)]
        public void GeolocationInfo_grants_only_when_available_enabled_and_permitted(
            bool available, bool enabled, bool granted, bool expected)
        {
            Assert.Equal(expected, new GeolocationInfo(available, enabled, granted).HasGeolocationPermissions);
        }

        [Fact]
        public void Taguchi_cart_payload_uses_its_json_keys_and_item_type_names()
        {
            // The expected string pins the key names, their order, decimals keeping their scale
            // (10m prints as 10.0), and the item type written as its enum name rather than its
            // number.
            var cart = new TaguchiAbandonmentCartEventModel(12.5m, new[]
            {
                new TaguchiProductModel(7, 2.5m, 1, TaguchiCartItemType.MenuItem),
                new TaguchiProductModel(9, 10m, 2, TaguchiCartItemType.Combo)
            });

            Assert.Equal(
                "{\"total\":12.5,\"products\":[{\"id\":7,\"price\":2.5,\"qty\":1,\"itemType\":\"MenuItem\"}," +
                "{\"id\":9,\"price\":10.0,\"qty\":2,\"itemType\":\"Combo\"}]}",
                JsonConvert.SerializeObject(cart));
        }

        [Fact]
        public void Every_analytics_event_type_has_its_own_firebase_event_name()
        {
            // Every declared member is enumerated, so a new member mapped to a name already in use
            // fails the distinct-count check below.
            var names = Enum.GetValues(typeof(AnalyticsEventType)).Cast<AnalyticsEventType>()
                .Select(type => type.ToFirebaseAnalyticsEventName()).ToList();

            Assert.Equal(names.Count, names.Distinct().Count());
            Assert.Equal("screen_view", AnalyticsEventType.ScreenView.ToFirebaseAnalyticsEventName());
            // Zero is not a declared member of this enum, and the conversion throws for it instead
            // of returning a fallback name.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((AnalyticsEventType)0).ToFirebaseAnalyticsEventName());
        }

        [Fact]
        public void Purchase_event_becomes_firebase_parameters_with_nested_items()
        {
            var purchase = new PurchaseNorratecAnalyticsEvent(42, 21.5m, 1.95m, "AUD", null, new[]
            {
                new NorratecAnalyticsEventItemModel(5, "Latte", 4.5m, 2, 3, "FREE")
            });

            var parameters = purchase.ToFirebaseAnalyticsParameters().ToDictionary(p => p.Name, p => p.Value);

            // The values come back boxed as long; with object values, comparing against an int 42
            // would not be equal.
            Assert.Equal(42L, parameters["transaction_id"]);
            Assert.Equal(21.5m, parameters["value"]);
            Assert.Equal("AUD", parameters["currency"]);
            // The items parameter holds one parameter sequence per item, so casting to that shape
            // and requiring a single entry checks the nesting.
            var item = Assert.Single((IEnumerable<IEnumerable<FirebaseAnalyticsParameter>>)parameters["items"])
                .ToDictionary(p => p.Name, p => p.Value);
            Assert.Equal(2L, item["quantity"]);
            Assert.Equal(3L, item["location_id"]);
            Assert.Equal("FREE", item["coupon"]);
        }
    }
}
