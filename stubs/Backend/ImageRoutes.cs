// Stand-in backend: image URL lookups (vouchers, introduction pages, member barcodes, locations,
// online menu pages and products, promotions, products, menu flows, order types, dietary tags).
// The URLs point at /images/..., which serves one blank PNG for any of them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;

namespace Backend
{
    public static partial class BackendServer
    {
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAQAAAC1HAwCAAAAC0lEQVR42mNkYAAAAAYAAjCB0C8AAAAASUVORK5CYII=");

        private static void MapImages(WebApplication app, RouteGroupBuilder v3, Store s)
        {
            app.MapGet("/images/{**path}", () => Results.Bytes(BlankPng, "image/png"));

            var menuItems = s.Objects("Menus").SelectMany(s.MenuProducts).Select(x => Lng(x, "Id")).ToHashSet();
            var pages = s.Objects("Menus").SelectMany(x => Objects(x["Pages"])).ToList();
            var tags = s.Seed["Tags"]["UngroupedTags"].AsArray().Concat(Objects(s.Seed["Tags"]["TagGroups"]).SelectMany(g => g["Tags"].AsArray())).Select(x => Lng(x, "Id")).ToHashSet();
            bool Known(string seedKey, string idField, long id) => s.Objects(seedKey).Any(x => Lng(x, idField) == id);

            v3.MapGet("images/mobileVouchers/{voucherId:int}", (int voucherId, HttpContext c) => Ok(Url(c, "vouchers", voucherId)));
            v3.MapGet("images/introductionPages/{pageId:int}", (int pageId, HttpContext c) =>
                Known("IntroductionPages", "Id", pageId) ? Ok(Page(c, new JsonNode[] { Url(c, "introductionPages", pageId) })) : NotFound("page"));
            v3.MapGet("images/members/{memberId:long}/cardBarcode", (long memberId, HttpContext c) =>
            {
                lock (s.Gate)
                {
                    return s.Members.TryGetValue(memberId, out var m)
                        ? Ok(Url(c, "barcodes", $"{Str(m.Model, "MemberCardNumber")}-{Q(c, "symbology") ?? "CodeQR"}"))
                        : NotFound("member");
                }
            });
            v3.MapGet("images/locations/{locationId:int}", (int locationId, HttpContext c) =>
                s.Location(locationId) != null ? Ok(Url(c, "locations", locationId)) : NotFound("location"));
            v3.MapGet("images/locations", (HttpContext c) =>
                Ok(Parents(c, "locations", QLongs(c, "locationIds").Where(x => s.Location(x) != null))));
            v3.MapGet("images/onlineMenu/products/{productId:int}", (int productId, HttpContext c) =>
                menuItems.Contains(productId) ? Ok(Url(c, "menuItems", productId)) : NotFound("menu item"));
            v3.MapGet("images/onlineMenu/pages/{pageId:int}/products", (int pageId, HttpContext c) =>
                pages.FirstOrDefault(x => Lng(x, "Id") == pageId) is JsonObject page
                    ? Ok(Page(c, Parents(c, "menuItems", Objects(page["Products"]).Select(x => Lng(x, "Id")))))
                    : NotFound("page"));
            v3.MapGet("images/onlineMenu/pages", (HttpContext c) =>
                Ok(Parents(c, "pages", QLongs(c, "pageIds").Where(id => pages.Any(x => Lng(x, "Id") == id)))));
            v3.MapGet("images/memberFreeProducts/{productId:long}", (long productId, HttpContext c) =>
                s.Product(productId) != null ? Ok(Url(c, "products", productId)) : NotFound("product"));
            v3.MapGet("images/promotions/{promotionId:int}", (int promotionId, HttpContext c) =>
                Known("Promotions", "Id", promotionId) ? Ok(Url(c, "promotions", $"{promotionId}-{Q(c, "imageType")}")) : NotFound("promotion"));
            v3.MapGet("images/products/{productId:long}", (long productId, HttpContext c) =>
                s.Product(productId) != null ? Ok(Url(c, "products", productId)) : NotFound("product"));
            v3.MapGet("images/products", (HttpContext c) =>
                Ok(Page(c, Parents(c, "products", QLongs(c, "productIds").Where(x => s.Product(x) != null)))));
            v3.MapGet("images/menuFlows/{menuFlowId:long}/interact", (long menuFlowId, HttpContext c) =>
                !Known("MenuFlows", "MenuFlowId", menuFlowId) ? NotFound("menu flow")
                    : Ok(QLongs(c, "productIds").Where(x => s.Product(x) != null).Select(x => new { MenuFlowId = menuFlowId, ProductId = x, ImageUrl = Url(c, "interact", $"{menuFlowId}-{x}") })));
            v3.MapGet("images/menuFlows/{menuFlowId:long}", (long menuFlowId, HttpContext c) =>
                Known("MenuFlows", "MenuFlowId", menuFlowId) ? Ok(Parents(c, "menuFlows", new[] { menuFlowId })[0]) : NotFound("menu flow"));
            v3.MapGet("images/orderTypes", (HttpContext c) =>
                Ok(Parents(c, "orderTypes", QLongs(c, "orderTypes").Where(x => Known("OrderTypes", "Id", x)))));
            v3.MapGet("images/dietaryTags", (HttpContext c) =>
                Ok(Parents(c, "dietaryTags", QLongs(c, "dietaryTagIds").Where(tags.Contains))));
        }

        /// <summary>The image URL of one item; width and height pass through.</summary>
        private static string Url(HttpContext c, string kind, object id)
        {
            var size = c.Request.Query.ContainsKey("width") || c.Request.Query.ContainsKey("height") ? $"?width={Q(c, "width")}&height={Q(c, "height")}" : string.Empty;
            return $"{Base(c)}/images/{kind}/{id}.png{size}";
        }

        /// <summary>ImageUrlModel per id: { ParentId, ImageUrl }.</summary>
        private static JsonArray Parents(HttpContext c, string kind, IEnumerable<long> ids) =>
            new JsonArray(ids.Distinct().Select(id => (JsonNode)new JsonObject { ["ParentId"] = id, ["ImageUrl"] = Url(c, kind, id) }).ToArray());
    }
}
