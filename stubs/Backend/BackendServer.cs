// Stand-in for the loyalty/ordering REST server the apps call (routes /api/v3/...), and for the
// CardConnect tokenizer, the Windcave card session host and the Taguchi event tracker, whose URLs
// it hands out in its own settings responses, relative to its own base URL. State is in memory; the
// catalogue (locations, menus, products, tiers, app settings, clerks, gift cards...) is read from
// data.json beside the assembly. Request signatures are accepted as they come; the bearer token
// names the member or clerk a login handed it to.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

namespace Backend
{
    public static class Program
    {
        public static void Main(string[] args) => BackendServer.Build(args).Run();
    }

    public static partial class BackendServer
    {
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { PropertyNamingPolicy = null };
        private static readonly JsonNodeOptions NodeOptions = new JsonNodeOptions { PropertyNameCaseInsensitive = true };

        /// <summary>
        /// Starts a server listening on url (port 0 takes a free port) and returns it running; its
        /// address is <see cref="Address"/>. clock: the time it works opening hours out at (the
        /// system's by default).
        /// </summary>
        public static WebApplication Start(string url, string dataFile = null, TimeProvider clock = null)
        {
            var app = Build(new[] { "--urls", url }, dataFile, clock);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        /// <summary>The first address the started server listens on, e.g. http://127.0.0.1:5080.</summary>
        public static string Address(WebApplication app) =>
            app.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();

        public static WebApplication Build(string[] args, string dataFile = null, TimeProvider clock = null)
        {
            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = args, ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.Logging.AddFilter("Microsoft.Hosting.Lifetime", LogLevel.Information);
            var app = builder.Build();
            var store = new Store(JsonNode.Parse(File.ReadAllText(dataFile ?? Path.Combine(AppContext.BaseDirectory, "data.json")), NodeOptions).AsObject(), clock ?? TimeProvider.System);
            var v3 = app.MapGroup("/api/v3");
            MapAuth(v3, store);
            MapMembers(v3, store);
            MapCatalogue(v3, store);
            MapOrders(v3, store);
            MapPayments(app, v3, store);
            MapImages(app, v3, store);
            return app;
        }

        // ---- answers ----

        private static IResult Ok(object value, int status = 200) => Results.Json(value, Json, statusCode: status);

        private static IResult Fail(int status, string message) => Results.Json(new { Message = message }, Json, statusCode: status);

        private static IResult NotFound(string what) => Fail(404, what + " not found");

        private static IResult NoUser() => Fail(401, "no logged-in user");

        /// <summary>PaginatedList: pagingArgs.pageNo (from 1) and pagingArgs.pageSize pick the page; without them, all items.</summary>
        private static JsonObject Page(HttpContext c, IEnumerable<JsonNode> items)
        {
            var list = items.ToList();
            var pageNo = Math.Max(1, QInt(c, "pagingArgs.pageNo") ?? 1);
            var pageSize = QInt(c, "pagingArgs.pageSize") ?? Math.Max(list.Count, 1);
            return new JsonObject
            {
                ["PageNo"] = pageNo,
                ["PageSize"] = pageSize,
                ["Items"] = new JsonArray(list.Skip((pageNo - 1) * pageSize).Take(pageSize).Select(Clone).ToArray()),
            };
        }

        private static JsonArray Arr(IEnumerable<JsonNode> items) => new JsonArray(items.Select(Clone).ToArray());

        private static JsonNode Clone(JsonNode node) => node?.DeepClone();

        private static JsonObject Node(object value) => JsonSerializer.SerializeToNode(value, Json).AsObject();

        private static string Base(HttpContext c) => $"{c.Request.Scheme}://{c.Request.Host}";

        // ---- reading requests ----

        private static async Task<JsonObject> Body(HttpContext c)
        {
            using var reader = new StreamReader(c.Request.Body);
            var text = await reader.ReadToEndAsync();
            return string.IsNullOrWhiteSpace(text) ? new JsonObject(NodeOptions) : JsonNode.Parse(text, NodeOptions) as JsonObject ?? new JsonObject(NodeOptions);
        }

        private static string Q(HttpContext c, string name) => c.Request.Query.TryGetValue(name, out var v) ? v.ToString() : null;

        private static int? QInt(HttpContext c, string name) => int.TryParse(Q(c, name), out var v) ? v : null;

        private static bool QBool(HttpContext c, string name) => bool.TryParse(Q(c, name), out var v) && v;

        private static DateTime? QDate(HttpContext c, string name) =>
            DateTime.TryParse(Q(c, name), CultureInfo.InvariantCulture, DateTimeStyles.None, out var v) ? v : null;

        private static List<long> QLongs(HttpContext c, string name) =>
            c.Request.Query.TryGetValue(name, out var v) ? v.Select(x => long.Parse(x, CultureInfo.InvariantCulture)).ToList() : new List<long>();

        // ---- reading JSON values (case-insensitive, numbers or strings) ----

        private static string Str(JsonNode o, params string[] names)
        {
            foreach (var name in names)
            {
                var n = o?[name];
                if (n is JsonValue v && v.GetValueKind() == JsonValueKind.String) return v.TryGetValue<string>(out var text) ? text : v.ToJsonString().Trim('"');
                if (n != null && n.GetValueKind() != JsonValueKind.Null) return n.ToJsonString();
            }

            return null;
        }

        private static decimal Dec(JsonNode o, string name) => decimal.TryParse(Str(o, name), NumberStyles.Any, CultureInfo.InvariantCulture, out var v) ? v : 0m;

        private static long Lng(JsonNode o, string name) => long.TryParse(Str(o, name), NumberStyles.Any, CultureInfo.InvariantCulture, out var v) ? v : 0L;

        private static int Int(JsonNode o, string name) => (int)Lng(o, name);

        private static bool Bool(JsonNode o, string name) => o?[name] is JsonValue v && v.GetValueKind() == JsonValueKind.True;

        private static DateTime? Date(JsonNode o, string name) =>
            DateTime.TryParse(Str(o, name), CultureInfo.InvariantCulture, DateTimeStyles.None, out var v) ? v : null;

        private static IEnumerable<JsonObject> Objects(JsonNode array) => (array as JsonArray)?.OfType<JsonObject>() ?? Enumerable.Empty<JsonObject>();

        private static IEnumerable<long> Longs(JsonNode array) => (array as JsonArray)?.Select(x => x.GetValue<long>()) ?? Enumerable.Empty<long>();
    }
}
