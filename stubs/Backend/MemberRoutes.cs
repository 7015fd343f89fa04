// Stand-in backend: members (search, profile, password, activity, social links), the logged-in
// member's loyalty data (tiers, points, free products, vouchers, rewards, programs, transactions),
// favourites, nutritional preferences and push-notification settings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Backend
{
    public static partial class BackendServer
    {
        private const int Redeemed = 2;

        private static void MapMembers(RouteGroupBuilder v3, Store s)
        {
            // statusFilter: 0 active, 1 inactive, 2 (or none) all.
            v3.MapGet("members", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var q = s.Members.Values.AsEnumerable();
                    var status = Q(c, "statusFilter");
                    if (status == "0") q = q.Where(x => Bool(x.Model, "IsActive"));
                    if (status == "1") q = q.Where(x => !Bool(x.Model, "IsActive"));
                    if (Q(c, "memberEmail") is string email) q = q.Where(x => string.Equals(Str(x.Model, "EmailAddress"), email, StringComparison.OrdinalIgnoreCase));
                    if (Q(c, "memberCardNumber") is string card) q = q.Where(x => Str(x.Model, "MemberCardNumber") == card);
                    if (Q(c, "mobilePhoneNumber") is string phone) q = q.Where(x => Str(x.Model, "MobilePhone") == phone);
                    if (QInt(c, "memberGroupId") is int group) q = q.Where(x => Int(x.Model, "MemberGroupId") == group);
                    if (Q(c, "filter") is string filter && filter.Length > 0)
                    {
                        q = q.Where(x => new[] { "MemberName", "MemberSurname", "EmailAddress" }.Any(f => Str(x.Model, f)?.Contains(filter, StringComparison.OrdinalIgnoreCase) == true));
                    }

                    return Ok(Page(c, q.Select(View)));
                }
            });

            v3.MapGet("members/uniqueCode/{code}", (string code) =>
            {
                lock (s.Gate)
                {
                    long id;
                    try
                    {
                        id = long.Parse(Encoding.UTF8.GetString(Convert.FromBase64String(code)));
                    }
                    catch (FormatException)
                    {
                        return Fail(400, "malformed member code");
                    }

                    return s.Members.TryGetValue(id, out var m) ? Ok(View(m)) : NotFound("member");
                }
            });

            v3.MapPut("members/my/personalData", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    var email = Str(b, "EmailAddress");
                    if (email != null && MemberByEmail(s, email) is Member other && other != m) return Fail(409, "email already registered");
                    CopyProfile(b, m.Model);
                    m.Model["LastChangedDate"] = DateTime.Now;
                    return Ok(true);
                }
            });

            v3.MapDelete("members/my/personalData", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    s.Forget(m.Id);
                    return Ok(true);
                }
            });

            v3.MapDelete("members/{memberId:long}", (long memberId) =>
            {
                lock (s.Gate)
                {
                    if (!s.Members.ContainsKey(memberId)) return NotFound("member");
                    s.Forget(memberId);
                    return Ok(true);
                }
            });

            v3.MapPut("members/{memberId:long}/toggleActive", (long memberId) =>
            {
                lock (s.Gate)
                {
                    if (!s.Members.TryGetValue(memberId, out var m)) return NotFound("member");
                    m.Model["IsActive"] = !Bool(m.Model, "IsActive");
                    return Ok(true);
                }
            });

            v3.MapPut("members/my/changePassword", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    if (m.Password != Str(b, "OldPassword")) return Fail(400, "current password is wrong");
                    var error = PolicyError(s, Str(b, "NewPassword"));
                    if (error != null) return Fail(400, error);
                    m.Password = Str(b, "NewPassword");
                    return Ok(true);
                }
            });

            v3.MapGet("members/social/{socialMediaId}", (string socialMediaId, HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var appId = QInt(c, "appId") ?? 0;
                    if (!s.SocialLinks.TryGetValue(SocialKey(socialMediaId, appId), out var m)) return NotFound("social media member");
                    return Ok(new { SocialMediaId = socialMediaId, AppId = appId, MemberId = m.Id, Email = Str(m.Model, "EmailAddress") });
                }
            });

            // Links a social media user to the member of that email, or to a new member.
            v3.MapPost("members/social", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    var socialId = Str(b, "SocialMediaId");
                    if (string.IsNullOrEmpty(socialId)) return Fail(400, "social media id is required");
                    var key = SocialKey(socialId, Int(b, "AppId"));
                    if (s.SocialLinks.ContainsKey(key)) return Fail(409, "social media user already linked");
                    var email = Str(b, "EmailAddress");
                    var existing = email == null ? null : MemberByEmail(s, email);
                    var m = existing ?? CreateMember(s, b);
                    s.SocialLinks[key] = m;
                    return Ok(new { MemberId = m.Id, MemberCardNumber = Lng(m.Model, "MemberCardNumber"), IsNewMember = existing == null });
                }
            });

            v3.MapGet("members/memberTiers", (HttpContext c) => Ok(Page(c, s.Objects("Tiers"))));
            v3.MapGet("members/memberTiers/{memberTierId:int}", (int memberTierId) =>
                s.Objects("Tiers").FirstOrDefault(x => Int(x, "TierId") == memberTierId) is JsonObject tier ? Ok(tier) : NotFound("tier"));

            MapMine(v3, s, "members/my/LoyaltyProducts", (c, m) => Ok(Page(c, m.LoyaltyProducts)));
            MapMine(v3, s, "members/my/FreeProducts", (c, m) => Ok(Page(c, m.FreeProducts)));
            MapMine(v3, s, "members/my/Vouchers", (c, m) => Ok(Page(c, m.Vouchers)));
            MapMine(v3, s, "members/my/PoolPoints", (c, m) => Ok(Page(c, new[] { Node(new { PointsPoolId = 1, Description = "Points", Points = m.Points }) })));
            MapMine(v3, s, "members/my/LoyaltyProgramsProducts", (c, m) => Ok(Arr(s.Objects("MemberLoyaltyPrograms"))));
            // The dietary tags, each marked whether the member chose it.
            MapMine(v3, s, "members/my/nutritionalPreferences", (c, m) => Ok(Objects(s.Seed["Tags"]["TagGroups"]).Where(g => Str(g, "Name") == "Dietary")
                .SelectMany(g => Objects(g["Tags"])).Select(t => new { TagId = Lng(t, "Id"), Name = Str(t, "Name"), IsSelected = m.Preferences.Contains(Lng(t, "Id")) })));

            // A free product is available where the location's menu sells its product.
            MapMine(v3, s, "members/FreeProducts/BaseAvailabilityCheck/{locationNo:int}", (c, m) =>
            {
                var locationNo = int.Parse((string)c.Request.RouteValues["locationNo"]);
                var ids = QLongs(c, "freeProductIds");
                var sold = s.MenuProducts(s.Menu(locationNo)).Where(x => Int(x, "State") == 0).Select(x => Lng(x, "ProductId")).ToHashSet();
                return Ok(m.FreeProducts.Where(x => ids.Contains(Lng(x, "FreeProductId"))).Select(x => new
                {
                    FreeProductId = Lng(x, "FreeProductId"),
                    ProductId = Lng(x, "ProductId"),
                    LocationNo = locationNo,
                    IsAvailable = sold.Contains(Lng(x, "ProductId")),
                }));
            });

            // Rewards: active = not redeemed and not expired at timeOnDevice; expired = not redeemed
            // and past expiry; redeemed = RedemptionStatus 2.
            MapMine(v3, s, "members/my/Rewards", (c, m) =>
            {
                var now = DateTime.Now;
                return Ok(Rewards(m.Rewards.Where(x => Active(x, now)
                    || (QBool(c, "includeAlreadyRedeemed") && Int(x, "RedemptionStatus") == Redeemed)
                    || (QBool(c, "includeMissedOpportunities") && Expired(x, now)))));
            });
            MapMine(v3, s, "members/my/Rewards/Active", (c, m) => Ok(Rewards(m.Rewards.Where(x => Active(x, QDate(c, "timeOnDevice") ?? DateTime.Now)))));
            MapMine(v3, s, "members/my/Rewards/redeemed", (c, m) => Ok(Rewards(m.Rewards.Where(x => Int(x, "RedemptionStatus") == Redeemed))));
            MapMine(v3, s, "members/my/Rewards/expired", (c, m) => Ok(Rewards(m.Rewards.Where(x => Expired(x, QDate(c, "timeOnDevice") ?? DateTime.Now)))));

            v3.MapGet("LoyaltyProductProgram", (HttpContext c) => Ok(Page(c, s.Objects("LoyaltyProductPrograms"))));
            v3.MapGet("LoyaltyProductProgram/{programId:long}", (long programId) =>
                s.Objects("LoyaltyProductPrograms").FirstOrDefault(x => Lng(x, "Id") == programId) is JsonObject p ? Ok(p) : NotFound("loyalty product program"));

            // The tag ids sent replace the chosen ones.
            v3.MapPost("members/my/nutritionalPreferences", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    m.Preferences.Clear();
                    m.Preferences.UnionWith(Longs(b["TagIds"]));
                    return Ok(true);
                }
            });

            v3.MapPut("members/my/updateMobilePushNotificationsPermission", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    m.PushAllowed = Bool(b, "IsAllowed");
                    return Ok(true);
                }
            });

            v3.MapDelete("mobileNotifications/push/tracking/{memberId:long}", (long memberId) =>
            {
                lock (s.Gate)
                {
                    if (!s.Members.TryGetValue(memberId, out var m)) return NotFound("member");
                    m.PushTracking = 0;
                    return Ok(true);
                }
            });

            // Newest first; lastTransactionId keeps only those after it.
            MapMine(v3, s, "members/my/latestTransactions", (c, m) =>
            {
                var last = QInt(c, "lastTransactionId");
                return Ok(Page(c, m.Transactions.Where(x => last == null || Lng(x, "TransactionId") > last).OrderByDescending(x => Date(x, "Date"))));
            });

            v3.MapPost("members/my/transactions/{transactionId:long}/sendReceiptEmail", (long transactionId, HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    if (!m.Transactions.Any(x => Lng(x, "TransactionId") == transactionId)) return NotFound("transaction");
                    s.Outbox.Add(new JsonObject { ["Kind"] = "TransactionReceipt", ["To"] = Str(m.Model, "EmailAddress"), ["TransactionId"] = transactionId });
                    return Ok(true);
                }
            });

            MapFavourites(v3, s);
        }

        private static void MapFavourites(RouteGroupBuilder v3, Store s)
        {
            MapMine(v3, s, "favouriteOrders/orders", (c, m) =>
                Ok(Arr(m.FavouriteOrders.Where(x => QInt(c, "locationNo") is not int no || Int(x, "LocationNo") == no))));

            v3.MapPost("favouriteOrders/orders/onlineOrder/{onlineOrderId:long}", (long onlineOrderId, HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    if (!s.Orders.TryGetValue(onlineOrderId, out var order) || Lng(order, "MemberId") != m.Id) return NotFound("order");
                    var favourite = m.FavouriteOrders.FirstOrDefault(x => Lng(x, "OnlineOrderId") == onlineOrderId);
                    if (favourite == null)
                    {
                        favourite = new JsonObject(NodeOptions)
                        {
                            ["Id"] = s.NextId(),
                            ["OnlineOrderId"] = onlineOrderId,
                            ["LocationNo"] = Int(order, "PickupLocation"),
                            ["OrderTypeId"] = Int(order, "OrderTypeId"),
                            ["Name"] = Str(order, "SaleName"),
                            ["Items"] = new JsonArray(Objects(order["Items"]).Select(x => (JsonNode)FavouriteItem(s, x)).ToArray()),
                            ["Combos"] = new JsonArray(Objects(order["MenuFlowActivations"]).Select(x => (JsonNode)new JsonObject { ["MenuFlowId"] = Lng(x, "MenuFlowId") }).ToArray()),
                            ["AddedDate"] = DateTime.Now,
                        };
                        m.FavouriteOrders.Add(favourite);
                        order["FavouriteId"] = favourite["Id"].DeepClone();
                    }

                    return Ok(favourite);
                }
            });

            v3.MapDelete("favouriteOrders/orders/onlineOrder/{onlineOrderId:long}", (long onlineOrderId, HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    var removed = m.FavouriteOrders.RemoveAll(x => Lng(x, "OnlineOrderId") == onlineOrderId) > 0;
                    if (removed && s.Orders.TryGetValue(onlineOrderId, out var order)) order.Remove("FavouriteId");
                    return Ok(removed);
                }
            });

            MapFavouriteList(v3, s, "favouriteOrders/combos", m => m.FavouriteCombos, "menuFlowIds", "MenuFlowId", "favouriteComboId");
            MapFavouriteList(v3, s, "favouriteOrders/items", m => m.FavouriteItems, "favouriteItemsPlu", "Plu", "favouriteItemId");
        }

        /// <summary>POST stores the item with a new Id, GET lists (filtered by the ids in filterQuery), DELETE removes by the id in idQuery.</summary>
        private static void MapFavouriteList(RouteGroupBuilder v3, Store s, string route, Func<Member, List<JsonObject>> list, string filterQuery, string filterField, string idQuery)
        {
            v3.MapPost(route, async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    b["Id"] = s.NextId();
                    list(m).Add(b);
                    return Ok(b);
                }
            });

            MapMine(v3, s, route, (c, m) =>
            {
                var ids = QLongs(c, filterQuery);
                return Ok(Arr(list(m).Where(x => (ids.Count == 0 || ids.Contains(Lng(x, filterField)))
                    && (QInt(c, "locationNo") is not int no || x["LocationNo"] == null || Int(x, "LocationNo") == no))));
            });

            v3.MapDelete(route, (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    var id = QInt(c, idQuery);
                    return Ok(list(m).RemoveAll(x => Lng(x, "Id") == id) > 0);
                }
            });
        }

        /// <summary>
        /// MemberFavouriteItemModel: an order item as it was ordered, with its ingredient changes by
        /// kind (empty lists where there are none).
        /// </summary>
        private static JsonObject FavouriteItem(Store s, JsonObject item)
        {
            var changes = item["IngredientsChanges"];
            JsonArray List(string kind, Func<JsonObject, JsonObject> entry) => new JsonArray(Objects(changes?[kind]).Select(x => (JsonNode)entry(x)).ToArray());
            return new JsonObject
            {
                ["Id"] = s.NextId(),
                ["Plu"] = Lng(item, "PLU"),
                ["MemberFavouriteItemAdditions"] = List("Additions", x => new JsonObject { ["IngredientPlu"] = Lng(x, "IngredientPlu"), ["Qty"] = Dec(x, "Qty") }),
                ["MemberFavouriteItemModifications"] = List("Modifications", x => new JsonObject { ["IngredientPlu"] = Lng(x, "IngredientPlu"), ["Qty"] = Dec(x, "Qty") }),
                ["MemberFavouriteItemRemovals"] = List("Removals", x => new JsonObject { ["IngredientPlu"] = Lng(x, "IngredientPlu") }),
                ["MemberFavouriteItemSwaps"] = List("Swaps", x => new JsonObject { ["NewPlu"] = Lng(x, "NewPlu"), ["OldPlu"] = Lng(x, "OldPlu") }),
            };
        }

        /// <summary>A GET answered for the member the bearer token names (401 without one).</summary>
        private static void MapMine(RouteGroupBuilder v3, Store s, string route, Func<HttpContext, Member, IResult> answer)
        {
            v3.MapGet(route, (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    return Me(c, s) is Member m ? answer(c, m) : NoUser();
                }
            });
        }

        private static bool Active(JsonObject reward, DateTime at) =>
            Int(reward, "RedemptionStatus") != Redeemed && (Date(reward, "ExpiryDate") is not DateTime expiry || expiry > at);

        private static bool Expired(JsonObject reward, DateTime at) =>
            Int(reward, "RedemptionStatus") != Redeemed && Date(reward, "ExpiryDate") is DateTime expiry && expiry <= at;

        /// <summary>GetMemberRewardsResponseModel: the rewards sorted into their lists by their Kind.</summary>
        private static JsonObject Rewards(IEnumerable<JsonObject> rewards)
        {
            var result = new JsonObject();
            foreach (var kind in new[] { "ItemDiscountRewards", "SaleDiscountRewards", "MenuFlowRewards", "ProductRewards" })
            {
                result[kind] = new JsonArray();
            }

            foreach (var reward in rewards)
            {
                var item = (JsonObject)reward.DeepClone();
                item.Remove("Kind");
                item.Remove("MemberId");
                result[Str(reward, "Kind")].AsArray().Add(item);
            }

            return result;
        }
    }
}
