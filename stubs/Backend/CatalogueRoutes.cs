// Stand-in backend: the seeded catalogue (locations and opening hours, lookups, loyalty app content,
// online menus, menu flows, products, tags) and the contact form and customer survey answers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using TimeZoneConverter;

namespace Backend
{
    public static partial class BackendServer
    {
        /// <summary>LoyaltyAppContentStatusType names in queries; Enabled is the Active status.</summary>
        private static readonly Dictionary<string, int> ContentStatus = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["WorkingCopy"] = 0, ["Active"] = 1, ["Enabled"] = 1, ["Inactive"] = 2, ["Deleted"] = 3,
        };

        /// <summary>OnlineOrderingStatus names in queries; Open is the Available status.</summary>
        private static readonly Dictionary<string, int> OrderingStatus = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            ["Available"] = 0, ["Open"] = 0, ["Disabled"] = 1, ["TemporarilyDisabled"] = 2,
        };

        private static void MapCatalogue(RouteGroupBuilder v3, Store s)
        {
            v3.MapGet("terminals/onlineOrderingLocations", () => Ok(new JsonArray(s.Objects("Locations").Select(x => (JsonNode)OpenNow(s, x)).ToArray())));

            // One entry per day of the duration (Day 1, Week and Default 7, Month 30) from date on,
            // for the days the location opens.
            v3.MapGet("terminals/locations/{locationNo:int}/openingHours", (int locationNo, HttpContext c) =>
            {
                if (s.Location(locationNo) is not JsonObject location) return NotFound("location");
                var from = (QDate(c, "date") ?? DateTime.Today).Date;
                var days = (Q(c, "duration") ?? "Default").ToLowerInvariant() switch { "day" => 1, "month" => 30, _ => 7 };
                var hours = Enumerable.Range(0, days).Select(i => from.AddDays(i)).SelectMany(day => Objects(location["OrderingTimeInfo"])
                    .Where(x => Int(x, "DayOfWeek") == (int)day.DayOfWeek)
                    .Select(x => (JsonNode)Node(new { LocationId = locationNo, DayOfWeek = (int)day.DayOfWeek, Date = day, OpeningTime = Str(x, "OpeningTime"), ClosingTime = Str(x, "ClosingTime") })));
                return Ok(Page(c, hours));
            });

            v3.MapGet("lookup/location", (HttpContext c) =>
            {
                var q = s.Objects("Locations");
                if (Q(c, "onlineOrderingStatus") is string status)
                {
                    var wanted = int.TryParse(status, out var n) ? n : OrderingStatus.GetValueOrDefault(status, -1);
                    q = q.Where(x => Int(x, "OnlineOrderingStatus") == wanted);
                }

                var include = QLongs(c, "tagFilterArgs.includeTagIds");
                var exclude = QLongs(c, "tagFilterArgs.excludeTagIds");
                q = q.Where(x =>
                {
                    var tags = Objects(x["LocationTags"]).Select(t => Lng(t, "TagId")).ToList();
                    return include.All(tags.Contains) && !exclude.Any(tags.Contains);
                });
                return Ok(q.ToDictionary(x => Lng(x, "LocationNo"), x => Str(x, "LocationFriendlyName")));
            });

            v3.MapGet("lookup/venue", () => Ok(s.Seed["Venues"]));

            v3.MapGet("loyaltyApp", (HttpContext c) =>
            {
                var app = (JsonObject)s.Seed["LoyaltyApp"].DeepClone();
                app["AppSettings"]["TaguchiUrl"] = Base(c) + "/taguchi";
                return Ok(app);
            });
            v3.MapGet("loyaltyApp/memberSignUpPolicy", () => Ok(s.Seed["MemberSignUpPolicy"]));
            v3.MapGet("loyaltyApp/introductionPages", (HttpContext c) => Ok(Page(c, WithStatus(c, s.Objects("IntroductionPages")))));
            v3.MapGet("loyaltyApp/promotions", (HttpContext c) => Ok(Page(c, WithStatus(c, s.Objects("Promotions"))
                .Where(x => QInt(c, "locationNo") is not int no || !Longs(x["LocationNos"]).Any() || Longs(x["LocationNos"]).Contains(no)))));
            v3.MapGet("loyaltyApp/orderTypes", (HttpContext c) =>
                Ok(Arr(s.Objects("LoyaltyAppOrderTypes").Where(x => Longs(x["LocationNos"]).Contains(QInt(c, "locationNo") ?? -1)))));
            v3.MapGet("loyaltyApp/reasons", () => Ok(Arr(s.Objects("ContactReasons"))));
            v3.MapGet("loyaltyApp/loyaltyPrograms", () => Ok(Arr(s.Objects("LoyaltyPrograms"))));
            v3.MapGet("terminals/VirtualBrands", () => Ok(Arr(s.Objects("VirtualBrands"))));

            v3.MapPost("loyaltyApp/contactus", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var reason = Str(b, "ReasonId");
                    if (reason != null && !s.Objects("ContactReasons").Any(x => Str(x, "Id") == reason)) return Fail(400, "unknown contact reason");
                    b["Id"] = s.NextId();
                    b["AddedDate"] = DateTime.Now;
                    s.ContactEntries.Add(b);
                    return Ok(true);
                }
            });

            v3.MapGet("customerSurveys", (HttpContext c) => Ok(Page(c, s.Objects("CustomerSurveys"))));
            v3.MapPost("customerSurveys/surveyResponse", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var survey = Str(b, "SurveyId");
                    if (survey != null && !s.Objects("CustomerSurveys").Any(x => Str(x, "Id") == survey)) return Fail(400, "unknown survey");
                    b["Id"] = s.NextId();
                    b["MemberId"] = Me(c, s)?.Id;
                    b["AddedDate"] = DateTime.Now;
                    s.SurveyResponses.Add(b);
                    return Ok(b);
                }
            });

            v3.MapGet("tags/Locations", () => Ok(s.Seed["Tags"]));

            // includePrices=False leaves the prices out.
            v3.MapGet("OnlineMenu", (HttpContext c) =>
            {
                var menu = QInt(c, "locationNo") is int no ? s.Menu(no) : s.Objects("Menus").FirstOrDefault();
                return menu == null ? NotFound("menu") : Ok(MenuView(c, menu));
            });
            v3.MapGet("OnlineMenu/locations", (HttpContext c) => Ok(s.Objects("Menus").Select(x => MenuView(c, x))));
            v3.MapGet("OnlineMenu/locations/{locationNo:int}", (int locationNo, HttpContext c) =>
                s.Location(locationNo) == null ? NotFound("location") : Ok(s.Objects("Menus").Where(x => Longs(x["LocationNos"]).Contains(locationNo)).Select(x => MenuView(c, x))));

            v3.MapGet("menuFlows/{menuFlowId:int}/details/{locationNo:int}", (int menuFlowId, int locationNo) =>
                s.Objects("MenuFlows").FirstOrDefault(x => Int(x, "MenuFlowId") == menuFlowId && Longs(x["LocationNos"]).Contains(locationNo)) is JsonObject flow
                    ? Ok(flow) : NotFound("menu flow"));

            v3.MapGet("products/{productId:long}", (long productId) => s.Product(productId) is JsonObject p ? Ok(p) : NotFound("product"));

            v3.MapGet("products/ingredients/location/{locationNo:int}", (int locationNo, HttpContext c) =>
                Ok(ProductsAt(s, c, locationNo).Select(x => new
                {
                    ProductId = Lng(x.Product, "ProductId"),
                    Plu = Lng(x.Product, "PLU"),
                    ProductName = Str(x.Product, "Name"),
                    x.Price,
                    ExclusionState = x.State,
                    Ingredients = Objects(x.Product["Ingredients"]).Select(i => new { IngredientPlu = Lng(i, "IngredientPLU"), IngredientName = Str(i, "Description") }),
                })));

            v3.MapGet("products/recipes/location/{locationNo:int}", (int locationNo, HttpContext c) =>
                Ok(ProductsAt(s, c, locationNo).Select(x => new
                {
                    ProductID = Lng(x.Product, "ProductId"),
                    PLU = Lng(x.Product, "PLU"),
                    ProductName = Str(x.Product, "Name"),
                    x.Price,
                    ExclusionState = x.State,
                    ProductSizeOptions = new[] { new { SizeName = Str(x.Product, "SizeName"), ProductName = Str(x.Product, "Name"), PLU = Lng(x.Product, "PLU"), ProductId = Lng(x.Product, "ProductId"), x.Price, ExclusionState = x.State } },
                    DefaultIngredients = x.Product["DefaultIngredients"],
                    OptionalIngredientsGroups = x.Product["OptionalIngredientsGroups"],
                })));

            v3.MapGet("products/{productId:long}/ingredients", (long productId, HttpContext c) =>
                s.Product(productId) is JsonObject p ? Ok(Page(c, Recipe(p))) : NotFound("product"));
            v3.MapGet("products/ingredients", (HttpContext c) =>
                Ok(Page(c, QLongs(c, "products").Select(s.Product).Where(x => x != null).SelectMany(Recipe))));

            // filter matches the name or PLU; familyIds are product categories; a location's menu
            // price wins over the list price.
            v3.MapGet("products/lookup", (HttpContext c) =>
            {
                var q = s.Objects("Products");
                if (Q(c, "filter") is string filter && filter.Length > 0) q = q.Where(x => Str(x, "Name").Contains(filter, StringComparison.OrdinalIgnoreCase) || Str(x, "PLU") == filter);
                var families = QLongs(c, "familyIds");
                if (families.Count > 0) q = q.Where(x => families.Contains(Lng(x, "CategoryId")));
                if (Q(c, "isActive") is string active) q = q.Where(x => Bool(x, "IsActive") == bool.Parse(active));
                var menu = QInt(c, "locationNo") is int no ? s.MenuProducts(s.Menu(no)).ToList() : null;
                if (menu != null) q = q.Where(x => menu.Any(p => Lng(p, "ProductId") == Lng(x, "ProductId")));
                return Ok(Page(c, q.Select(x => (JsonNode)Node(new
                {
                    Id = Lng(x, "ProductId"),
                    PLU = Lng(x, "PLU"),
                    CategoryId = Int(x, "CategoryId"),
                    Price = menu?.Where(p => Lng(p, "ProductId") == Lng(x, "ProductId")).Select(p => Dec(p, "Price")).First() ?? Dec(x, "Price"),
                    DisplayName = Str(x, "Name"),
                    PosDisplayName = Str(x, "POSDisplay"),
                    Barcodes = QBool(c, "includeBarcodes") ? x["Barcodes"].DeepClone() : null,
                }))));
            });

            v3.MapGet("lookup/products", (HttpContext c) =>
                Ok(s.Objects("Products").Where(x => !QBool(c, "excludeSystemProducts") || !Bool(x, "IsSystemProduct")).ToDictionary(x => Lng(x, "ProductId"), x => Str(x, "Name"))));
            v3.MapGet("lookup/productCategories", () => Ok(s.Seed["ProductCategories"]));
        }

        private static IEnumerable<JsonObject> WithStatus(HttpContext c, IEnumerable<JsonObject> items) =>
            Q(c, "status") is string status && ContentStatus.TryGetValue(status, out var wanted) ? items.Where(x => Int(x, "Status") == wanted) : items;

        private static JsonObject MenuView(HttpContext c, JsonObject menu)
        {
            var view = (JsonObject)menu.DeepClone();
            view.Remove("LocationNos");
            if (Q(c, "includePrices") == "False")
            {
                foreach (var product in Objects(view["Pages"]).SelectMany(p => Objects(p["Products"])))
                {
                    product.Remove("Price");
                }
            }

            return view;
        }

        /// <summary>The products of productIDs with their menu price and state at the location.</summary>
        private static IEnumerable<(JsonObject Product, decimal Price, int State)> ProductsAt(Store s, HttpContext c, int locationNo)
        {
            var menu = s.MenuProducts(s.Menu(locationNo)).ToList();
            foreach (var product in QLongs(c, "productIDs").Select(s.Product).Where(x => x != null))
            {
                var item = menu.FirstOrDefault(p => Lng(p, "ProductId") == Lng(product, "ProductId"));
                yield return (product, item != null ? Dec(item, "Price") : Dec(product, "Price"), item != null ? Int(item, "State") : 1);
            }
        }

        /// <summary>
        /// The location with IsOpenNow worked out from its ordering hours at the store's clock, in the
        /// location's own time zone (a Windows or IANA id); both ends of a day's hours count as open.
        /// </summary>
        private static JsonObject OpenNow(Store s, JsonObject location)
        {
            var view = (JsonObject)location.DeepClone();
            var now = TimeZoneInfo.ConvertTime(s.Clock.GetUtcNow(), TZConvert.GetTimeZoneInfo(Str(location, "TimeZoneId")));
            view["IsOpenNow"] = Objects(location["OrderingTimeInfo"]).Any(x => Int(x, "DayOfWeek") == (int)now.DayOfWeek
                && TimeSpan.Parse(Str(x, "OpeningTime"), CultureInfo.InvariantCulture) <= now.TimeOfDay
                && now.TimeOfDay <= TimeSpan.Parse(Str(x, "ClosingTime"), CultureInfo.InvariantCulture));
            return view;
        }

        private static IEnumerable<JsonNode> Recipe(JsonObject product) => Objects(product["Ingredients"]).Select(i => (JsonNode)Node(new
        {
            RecipeId = Lng(product, "ProductId"),
            ProductId = Lng(product, "ProductId"),
            ProductPLU = Lng(product, "PLU"),
            IngredientId = Lng(i, "IngredientId"),
            IngredientPLU = Lng(i, "IngredientPLU"),
            Description = Str(i, "Description"),
            Quantity = Dec(i, "Quantity"),
            POSDisplay = Str(i, "POSDisplay"),
            CategoryId = Int(i, "CategoryId"),
            IsActive = true,
        }));
    }
}
