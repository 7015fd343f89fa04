// Stand-in backend: online orders (create, read, list, update, recalculate, cancel, pay by points,
// emails) priced from the pickup location's online menu, and the ordering settings of locations.
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Backend
{
    public static partial class BackendServer
    {
        /// <summary>OnlineOrderStatus names, in number order.</summary>
        private static readonly string[] OrderStatuses = { "Created", "Validated", "SentToKitchen", "SentToSite", "ReceivedAtSite", "Finalized", "Canceled", "PendingFinalize" };

        private const int Created = 0, Validated = 1, Finalized = 5, Canceled = 6;

        private static void MapOrders(RouteGroupBuilder v3, Store s)
        {
            v3.MapPost("onlineOrders", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var error = Recalculate(s, b);
                    if (error != null) return Fail(400, error);
                    if (Int(s.Location(Int(b, "PickupLocation")), "OnlineOrderingStatus") != 0) return Fail(400, "online ordering is not available at this location");
                    var now = DateTime.Now;
                    b["Id"] = s.NextId();
                    b["Status"] = Created;
                    b["MemberId"] = Me(c, s)?.Id;
                    b["AddedDate"] = now;
                    b["OrderedDate"] = now;
                    s.Orders[Lng(b, "Id")] = b;
                    return Ok(b);
                }
            });

            v3.MapPut("onlineOrders", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (!s.Orders.TryGetValue(Lng(b, "Id"), out var order)) return NotFound("order");
                    if (Int(order, "Status") != Created) return Fail(409, "only a created order can be changed");
                    var error = Recalculate(s, b);
                    if (error != null) return Fail(400, error);
                    foreach (var kept in new[] { "Status", "MemberId", "AddedDate", "OrderedDate" })
                    {
                        b[kept] = order[kept]?.DeepClone();
                    }

                    s.Orders[Lng(b, "Id")] = b;
                    return Ok(true);
                }
            });

            v3.MapPost("onlineOrders/Recalculate", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var error = Recalculate(s, b);
                    return error == null ? Ok(b) : Fail(400, error);
                }
            });

            v3.MapGet("onlineOrders/{id:long}", (long id) =>
            {
                lock (s.Gate)
                {
                    return s.Orders.TryGetValue(id, out var order) ? Ok(Detailed(s, order)) : NotFound("order");
                }
            });

            v3.MapGet("onlineOrders/{id:long}/status", (long id) =>
            {
                lock (s.Gate)
                {
                    return s.Orders.TryGetValue(id, out var order) ? Ok(Int(order, "Status")) : NotFound("order");
                }
            });

            v3.MapPut("onlineOrders/{id:long}/cancel", (long id) =>
            {
                lock (s.Gate)
                {
                    if (!s.Orders.TryGetValue(id, out var order)) return NotFound("order");
                    if (Int(order, "Status") is Finalized or Canceled) return Fail(409, "order is already " + OrderStatuses[Int(order, "Status")]);
                    order["Status"] = Canceled;
                    order["CanceledDate"] = DateTime.Now;
                    return Ok(true);
                }
            });

            MapMine(v3, s, "members/my/onlineOrders", (c, m) =>
            {
                var locations = QLongs(c, "locationNo");
                var statuses = c.Request.Query["statuses"].Select(x => int.TryParse(x, out var n) ? n : Array.IndexOf(OrderStatuses, x)).ToList();
                var orders = s.Orders.Values.Where(x => Lng(x, "MemberId") == m.Id)
                    .Where(x => locations.Count == 0 || locations.Contains(Lng(x, "PickupLocation")))
                    .Where(x => statuses.Count == 0 || statuses.Contains(Int(x, "Status")))
                    .Where(x => QDate(c, "datePlacedBefore") is not DateTime t || Date(x, "OrderedDate") < t)
                    .Where(x => QDate(c, "datePlacedAfter") is not DateTime t || Date(x, "OrderedDate") > t)
                    .Where(x => QDate(c, "pickupDateBefore") is not DateTime t || Date(x, "PickUpDate") < t)
                    .Where(x => QDate(c, "pickupDateAfter") is not DateTime t || Date(x, "PickUpDate") > t)
                    .OrderByDescending(x => Lng(x, "Id"));
                return Ok(Page(c, orders.Select(x => Detailed(s, x))));
            });

            // The points needed are what is left to pay times the redemption rate.
            v3.MapPost("onlineOrders/{id:long}/payByPoints", (long id, HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    if (!s.Orders.TryGetValue(id, out var order) || Lng(order, "MemberId") != m.Id) return NotFound("order");
                    if (Int(order, "Status") is Finalized or Canceled) return Fail(409, "order is " + OrderStatuses[Int(order, "Status")]);
                    var value = Dec(order, "TotalLeftToPay");
                    var points = value * Dec(s.Seed, "RedemptionRate");
                    if (m.Points < points) return Fail(400, "not enough points");
                    m.Points -= points;
                    Paid(order, value, true);
                    return Ok(new[] { new { PointsPoolId = 1, PointsRedeemed = points, Value = value } });
                }
            });

            v3.MapPost("onlineOrders/sendOrderConfirmationEmail", async (HttpContext c) => { return await SendOrderEmail(c, s, "OrderConfirmation"); });
            v3.MapPost("onlineOrders/sendOnlineOrderReceiptEmail", async (HttpContext c) => { return await SendOrderEmail(c, s, "OrderReceipt"); });

            v3.MapGet("onlineOrders/orderTypes", () => Ok(Arr(s.Objects("OrderTypes"))));
            v3.MapGet("onlineOrders/points/{locationNo:int}/redemptionRate", (int locationNo) =>
                s.Location(locationNo) == null ? NotFound("location") : Ok(Dec(s.Seed, "RedemptionRate")));
            v3.MapGet("onlineOrders/pickupTime/{locationNo:int}", (int locationNo) =>
                s.Location(locationNo) is JsonObject l ? Ok(Int(l, "MinimumPickupTime")) : NotFound("location"));
            v3.MapGet("onlineOrders/onlineOrderingStatus/{locationNo:int}", (int locationNo) =>
                s.Location(locationNo) is JsonObject l ? Ok(Int(l, "OnlineOrderingStatus")) : NotFound("location"));

            MapMine(v3, s, "members/my/pointsAccrualRate/{locationNo:int}", (c, m) =>
            {
                var plus = QLongs(c, "plu");
                return Ok(Page(c, s.Objects("Products").Where(x => plus.Contains(Lng(x, "PLU")))
                    .Select(x => (JsonNode)Node(new { Plu = Lng(x, "PLU"), ProductId = Lng(x, "ProductId"), AccrualRate = Dec(x, "AccrualRate") }))));
            });
        }

        /// <summary>
        /// Prices the order's items (by PLU, with their ingredient changes) and menu flow activations
        /// (by MenuFlowId) from the pickup location's menu and fills its totals; an error text when
        /// something cannot be sold there.
        /// </summary>
        private static string Recalculate(Store s, JsonObject order)
        {
            var locationNo = Int(order, "PickupLocation");
            if (s.Location(locationNo) == null) return $"unknown pickup location {locationNo}";
            var menu = s.MenuProducts(s.Menu(locationNo)).ToList();
            var total = 0m;
            foreach (var (line, key, field) in Objects(order["Items"]).Select(x => (x, "PLU", "Plu"))
                .Concat(Objects(order["MenuFlowActivations"]).Select(x => (x, "MenuFlowId", "MenuFlowId"))))
            {
                var item = menu.FirstOrDefault(x => x[field] != null && Lng(x, field) == Lng(line, key));
                if (item == null) return $"{key} {Lng(line, key)} is not on the menu";
                if (Int(item, "State") != 0) return $"{Str(item, "DisplayName")} is not available";
                var price = Dec(item, "Price");
                var changes = key == "PLU" ? ChangesPrice(s.Product(Lng(item, "ProductId")), line["IngredientsChanges"]) : 0m;
                if (changes == null) return $"{Str(item, "DisplayName")} has no such ingredient";
                var value = (price + changes.Value) * Math.Max(1, Int(line, "Quantity"));
                line["UnitPrice"] = price;
                line["Value"] = value;
                if (key == "MenuFlowId") line["TotalValue"] = value;
                total += value;
            }

            foreach (var name in new[] { "TotalSaleValueInitial", "TotalSaleValueFinal", "TotalNettValue", "TotalNettValueBeforeSaleDiscount", "TotalGrossValue" })
            {
                order[name] = total;
            }

            var paid = Dec(order, "TotalPaid");
            order["TotalPaid"] = paid;
            order["TotalLeftToPay"] = Math.Max(0, total - paid);
            return null;
        }

        /// <summary>
        /// What an item's ingredient changes add to its unit price, as the app's cart counts them:
        /// each swap's new ingredient and each addition times its quantity at the extra price of the
        /// recipe's option; removals cost nothing. Null when a change names an ingredient the recipe
        /// does not offer.
        /// </summary>
        private static decimal? ChangesPrice(JsonObject product, JsonNode changes)
        {
            var options = Objects(product?["DefaultIngredients"]).Concat(Objects(product?["OptionalIngredientsGroups"])).SelectMany(g => Objects(g["Options"])).ToList();
            var total = 0m;
            foreach (var (plu, quantity) in Objects(changes?["Swaps"]).Select(x => (Lng(x, "NewPlu"), 1m))
                .Concat(Objects(changes?["Additions"]).Select(x => (Lng(x, "IngredientPlu"), Dec(x, "Qty")))))
            {
                if (options.FirstOrDefault(x => Lng(x, "IngredientPLU") == plu) is not JsonObject option) return null;
                total += Dec(option, "ExtraPrice") * quantity;
            }

            return total;
        }

        private static void Paid(JsonObject order, decimal amount, bool validate)
        {
            order["TotalPaid"] = Dec(order, "TotalPaid") + amount;
            order["TotalLeftToPay"] = Math.Max(0, Dec(order, "TotalLeftToPay") - amount);
            if (validate && Int(order, "Status") == Created) order["Status"] = Validated;
        }

        /// <summary>OnlineOrderDetailedBusinessModel: the order with its member's name and phone.</summary>
        private static JsonObject Detailed(Store s, JsonObject order)
        {
            var view = (JsonObject)order.DeepClone();
            view["Barcode"] = $"OO{Lng(order, "Id")}";
            if (s.Members.TryGetValue(Lng(order, "MemberId"), out var m))
            {
                view["MemberFirstName"] = Str(m.Model, "MemberName");
                view["MemberLastName"] = Str(m.Model, "MemberSurname");
                view["MemberMobilePhone"] = Str(m.Model, "MobilePhone");
                view["MemberHomePhone"] = Str(m.Model, "HomePhone");
            }

            return view;
        }

        private static async System.Threading.Tasks.Task<IResult> SendOrderEmail(HttpContext c, Store s, string kind)
        {
            var b = await Body(c);
            lock (s.Gate)
            {
                if (!s.Orders.TryGetValue(Lng(b, "OnlineOrderId"), out var order)) return NotFound("order");
                var to = s.Members.TryGetValue(Lng(order, "MemberId"), out var m) ? Str(m.Model, "EmailAddress") : Str(order["PartialMember"], "Email");
                s.Outbox.Add(new JsonObject { ["Kind"] = kind, ["To"] = to, ["OnlineOrderId"] = Lng(order, "Id") });
                return Ok(true);
            }
        }
    }
}
