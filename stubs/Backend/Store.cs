// Stand-in backend state: the seeded catalogue and everything the apps create (members, tokens,
// orders, cards, payments, favourites...), all in memory behind one lock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace Backend
{
    /// <summary>
    /// Holds the server's in-memory state built from a JSON seed. The constructor walks the whole
    /// seed once, then deep-copies the clerks and gift cards so changes to them never touch the
    /// seed, while locations, products and menus are read straight from the seed by linear search.
    /// Issue gives one Session to both a new access token, prefixed with its kind, and a refresh
    /// Guid. MemberOf turns a session back into a Member only when its kind is "member" and that id
    /// is still in Members. Forget drops a member along with its access tokens and social links.
    /// </summary>
    internal sealed class Session
    {
        public string Kind;
        public long Id;
    }

    internal sealed class Member
    {
        public long Id;
        public JsonObject Model;
        public string Password;
        public readonly Dictionary<string, decimal> Balances = new Dictionary<string, decimal>(StringComparer.OrdinalIgnoreCase);
        public readonly List<JsonObject> Cards = new List<JsonObject>();
        public readonly List<JsonObject> FavouriteOrders = new List<JsonObject>();
        public readonly List<JsonObject> FavouriteCombos = new List<JsonObject>();
        public readonly List<JsonObject> FavouriteItems = new List<JsonObject>();
        public readonly HashSet<long> Preferences = new HashSet<long>();
        public List<JsonObject> FreeProducts, Vouchers, Rewards, LoyaltyProducts, Transactions;
        public bool PushAllowed;
        public int PushTracking;
        public decimal Points
        {
            get => (decimal)Model["MemberPoints"];
            set { Model["MemberPoints"] = value; Model["RedeemablePointsTotal"] = value; }
        }
    }

    internal sealed class Store
    {
        public readonly object Gate = new object();
        public readonly JsonObject Seed;
        /// <summary>The time opening hours are worked out at.</summary>
        public readonly TimeProvider Clock;
        public readonly Dictionary<long, Member> Members = new Dictionary<long, Member>();
        public readonly Dictionary<long, JsonObject> Clerks = new Dictionary<long, JsonObject>();
        public readonly Dictionary<string, Session> Tokens = new Dictionary<string, Session>();
        public readonly Dictionary<Guid, Session> RefreshTokens = new Dictionary<Guid, Session>();
        public readonly Dictionary<string, string> PhoneCodes = new Dictionary<string, string>();
        public readonly Dictionary<string, Member> SocialLinks = new Dictionary<string, Member>();
        public readonly Dictionary<long, JsonObject> Orders = new Dictionary<long, JsonObject>();
        public readonly Dictionary<Guid, JsonObject> Payments = new Dictionary<Guid, JsonObject>();
        public readonly Dictionary<string, JsonObject> WindcaveSessions = new Dictionary<string, JsonObject>();
        /// <summary>CardConnect token → the card number's last four digits.</summary>
        public readonly Dictionary<string, string> CardTokens = new Dictionary<string, string>();
        public readonly List<JsonObject> GiftCards;
        public readonly List<JsonObject> SurveyResponses = new List<JsonObject>();
        public readonly List<JsonObject> ContactEntries = new List<JsonObject>();
        /// <summary>Emails the server would send (confirmation, forgotten password, receipts).</summary>
        public readonly List<JsonObject> Outbox = new List<JsonObject>();
        public readonly List<JsonObject> TaguchiEvents = new List<JsonObject>();
        private long _nextMemberId;
        private long _nextId = 1;

        public Store(JsonObject seed, TimeProvider clock)
        {
            Seed = seed;
            Clock = clock;
            Materialize(seed);
            _nextMemberId = (long)seed["StartMemberId"];
            foreach (var clerk in Objects("Clerks"))
            {
                Clerks[(long)clerk["ClerkId"]] = (JsonObject)clerk.DeepClone();
            }

            GiftCards = Objects("GiftCards").Select(x => (JsonObject)x.DeepClone()).ToList();
        }

        /// <summary>
        /// Parsed nodes build their children on first read; doing it once here lets requests read
        /// the catalogue at the same time.
        /// </summary>
        private static void Materialize(JsonNode node)
        {
            foreach (var child in node switch { JsonObject o => o.Select(x => x.Value), JsonArray a => a, _ => Enumerable.Empty<JsonNode>() })
            {
                if (child != null) Materialize(child);
            }
        }

        public IEnumerable<JsonObject> Objects(string seedKey) => ((JsonArray)Seed[seedKey]).OfType<JsonObject>();

        public long NextId() => _nextId++;

        public long NextMemberId() => _nextMemberId++;

        public JsonObject Location(long locationNo) => Objects("Locations").FirstOrDefault(x => (long)x["LocationNo"] == locationNo);

        public JsonObject Product(long productId) => Objects("Products").FirstOrDefault(x => (long)x["ProductId"] == productId);

        /// <summary>The online menu served at a location (the first whose LocationNos holds it).</summary>
        public JsonObject Menu(long locationNo) =>
            Objects("Menus").FirstOrDefault(x => ((JsonArray)x["LocationNos"]).Any(n => (long)n == locationNo));

        public IEnumerable<JsonObject> MenuProducts(JsonObject menu) =>
            menu == null ? Enumerable.Empty<JsonObject>() : ((JsonArray)menu["Pages"]).OfType<JsonObject>().SelectMany(p => ((JsonArray)p["Products"]).OfType<JsonObject>());

        public Member MemberOf(Session session) =>
            session?.Kind == "member" && Members.TryGetValue(session.Id, out var member) ? member : null;

        public (string AccessToken, Guid RefreshToken) Issue(string kind, long id)
        {
            var session = new Session { Kind = kind, Id = id };
            var access = $"{kind}-{Guid.NewGuid():N}";
            var refresh = Guid.NewGuid();
            Tokens[access] = session;
            RefreshTokens[refresh] = session;
            return (access, refresh);
        }

        public void Forget(long memberId)
        {
            foreach (var token in Tokens.Where(x => x.Value.Kind == "member" && x.Value.Id == memberId).Select(x => x.Key).ToList())
            {
                Tokens.Remove(token);
            }

            foreach (var link in SocialLinks.Where(x => x.Value.Id == memberId).Select(x => x.Key).ToList())
            {
                SocialLinks.Remove(link);
            }

            Members.Remove(memberId);
        }
    }
}
