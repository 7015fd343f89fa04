// Stand-in backend: account providers (balances, gift cards, top-ups, account charges), saved cards,
// order payments and their transactions, and the outside hosts the apps reach through URLs handed
// out here: the CardConnect tokenizer (/cardconnect), Windcave card sessions (/windcave) and Taguchi
// event tracking (/taguchi).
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
        /// <summary>AccountProviderType names, in number order.</summary>
        private static readonly string[] Providers = { "TASK", "Ralvefen" };

        private const int PaymentSuccess = 1, PaymentFailed = 2;

        private static void MapPayments(WebApplication app, RouteGroupBuilder v3, Store s)
        {
            MapMine(v3, s, "accountProvider/accountBalance/{accountProviderType}", (c, m) =>
                Ok(new { Balance = m.Balances.GetValueOrDefault((string)c.Request.RouteValues["accountProviderType"]) }));

            v3.MapPost("accountProvider/topUp/validateGiftCard", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (GiftCard(s, b) is not JsonObject card) return Fail(400, "unknown gift card or wrong pin");
                    return Ok(new { Balance = Dec(card, "Balance"), LoyaltyProductProgramTrackingCount = card["LoyaltyProductProgramId"] == null ? 0 : 1 });
                }
            });

            // The gift card's whole balance moves to the member's account.
            v3.MapPost("accountProvider/topUp/giftCard", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    if (GiftCard(s, b) is not JsonObject card) return Fail(400, "unknown gift card or wrong pin");
                    var amount = Dec(card, "Balance");
                    if (amount <= 0) return Ok(new { IsSuccess = false });
                    m.Balances[Provider(b["Provider"])] = m.Balances.GetValueOrDefault(Provider(b["Provider"])) + amount;
                    card["Balance"] = 0m;
                    foreach (var tracking in m.LoyaltyProducts.Where(x => card["LoyaltyProductProgramId"] != null && Lng(x, "LoyaltyProductProgramId") == Lng(card, "LoyaltyProductProgramId")))
                    {
                        tracking["Count"] = Int(tracking, "Count") + 1;
                    }

                    return Ok(new { IsSuccess = true });
                }
            });

            v3.MapPost("accountProvider/topUp/creditCard", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    var amount = Dec(b, "Amount");
                    if (amount <= 0) return Fail(400, "amount must be positive");
                    if (ChargeError(m, b["PaymentRequest"]) is string error) return Fail(400, error);
                    m.Balances[Provider(b["Provider"])] = m.Balances.GetValueOrDefault(Provider(b["Provider"])) + amount;
                    return Ok(new { TransactionId = Transaction(s, amount, PaymentSuccess, null) });
                }
            });

            v3.MapPost("accountProvider/validateAccount", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    return Ok(new { IsValid = GiftCard(s, b) != null });
                }
            });

            // Charges the order to the member's account; Failed when the balance is short.
            v3.MapPost("onlineOrders/{orderId:long}/accountCharge", async (long orderId, HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    if (!s.Orders.TryGetValue(orderId, out var order)) return NotFound("order");
                    var provider = Provider(b["AccountProvider"]);
                    var amount = Dec(b, "Amount");
                    if (m.Balances.GetValueOrDefault(provider) < amount) return Ok(new { Status = PaymentFailed });
                    m.Balances[provider] -= amount;
                    Paid(order, amount, Bool(b, "SetOrderAsValidatedOnSuccess"));
                    return Ok(new { Status = PaymentSuccess });
                }
            });

            MapMine(v3, s, "members/my/creditCards", (c, m) => Ok(Page(c, m.Cards)));

            // The token must come from the CardConnect tokenizer below.
            v3.MapPost("members/my/creditCards", async (HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    if (Str(b, "Token") is not string token || !s.CardTokens.TryGetValue(token, out var last4)) return Fail(400, "unknown card token");
                    if (Date(b, "ExpirationDate") is not DateTime expiry || expiry < DateTime.Today) return Fail(400, "card has expired");
                    var card = new JsonObject(NodeOptions)
                    {
                        ["Id"] = s.NextId(),
                        ["DisplayName"] = "**** " + last4,
                        ["CardType"] = Int(b, "CardType"),
                        ["ExpirationDate"] = expiry,
                        ["PaymentProvider"] = Int(b, "PaymentProvider"),
                    };
                    m.Cards.Add(card);
                    return Ok(card);
                }
            });

            v3.MapDelete("members/my/creditCards/{cardId:long}", (long cardId, HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    return Ok(new { IsSuccess = m.Cards.RemoveAll(x => Lng(x, "Id") == cardId) > 0 });
                }
            });

            v3.MapPost("OnlineOrders/{onlineOrderId:long}/pay", async (long onlineOrderId, HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (Me(c, s) is not Member m) return NoUser();
                    if (!s.Orders.TryGetValue(onlineOrderId, out var order)) return NotFound("order");
                    if (Int(order, "Status") is Finalized or Canceled) return Fail(409, "order is " + OrderStatuses[Int(order, "Status")]);
                    if (ChargeError(m, b) is string error) return Fail(400, error);
                    var amount = Dec(b, "Amount") > 0 ? Dec(b, "Amount") : Dec(order, "TotalLeftToPay");
                    Paid(order, amount, Bool(b, "SetOrderAsValidatedOnSuccess"));
                    return Ok(new { TransactionId = Transaction(s, amount, PaymentSuccess, onlineOrderId) });
                }
            });

            v3.MapGet("payments/{transactionId:guid}", (Guid transactionId) =>
            {
                lock (s.Gate)
                {
                    return s.Payments.TryGetValue(transactionId, out var payment) ? Ok(new { Status = Int(payment, "Status") }) : NotFound("transaction");
                }
            });

            v3.MapGet("payments/cardConnect/settings/{locationNo:int}", (int locationNo, HttpContext c) =>
                s.Location(locationNo) == null ? NotFound("location") : Ok(new { ApiUrl = Base(c) + "/cardconnect" }));

            v3.MapGet("payments/paymentExpress/settings/ajaxPost", (HttpContext c) => WindcaveSession(c, s, null));
            v3.MapGet("payments/paymentExpress/settings/{locationNo:int}/ajaxPost", (int locationNo, HttpContext c) =>
                s.Location(locationNo) == null ? NotFound("location") : WindcaveSession(c, s, null));
            v3.MapPost("payments/paymentExpress/session", async (HttpContext c) => { return WindcaveSession(c, s, await Body(c)); });

            v3.MapGet("payments/paymentExpress/session", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    if (Q(c, "sessionId") is not string id || !s.WindcaveSessions.TryGetValue(id, out var session)) return NotFound("session");
                    return Ok(new { TransactionId = Str(session, "TransactionId"), IsTransactionAuthorized = Bool(session, "Authorized") });
                }
            });

            // CardConnect tokenizer: a card number that passes the Luhn check gets a token.
            app.MapGet("/cardconnect/cardsecure/cs", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    var number = Q(c, "data") ?? string.Empty;
                    if (!Luhn(number)) return Results.Content("<response><action>CE</action><errorcode>1</errorcode></response>", "text/xml");
                    var token = "9" + string.Concat(Guid.NewGuid().ToString("N").Where(char.IsDigit).Take(14)).PadRight(14, '0') + number[^1];
                    s.CardTokens[token] = number[^4..];
                    return Results.Content($"<response><action>CE</action><data>{token}</data></response>", "text/xml");
                }
            });

            // Windcave card form post: a full card (Luhn, not expired, cvc2) or the cvc2 of a card
            // the session's member saved authorizes the session.
            app.MapPost("/windcave/sessions/{id}", async (string id, HttpContext c) =>
            {
                var b = await Body(c);
                lock (s.Gate)
                {
                    if (!s.WindcaveSessions.TryGetValue(id, out var session)) return NotFound("session");
                    var card = b["card"];
                    var cvcOk = Str(card, "cvc2") is string cvc && cvc.Length is 3 or 4 && cvc.All(char.IsDigit);
                    var number = Str(card, "number");
                    var expiryOk = number == null || (int.TryParse(Str(card, "expiryMonth"), out var mm) && int.TryParse(Str(card, "expiryYear"), out var yy)
                        && new DateTime(yy < 100 ? 2000 + yy : yy, Math.Clamp(mm, 1, 12), 1).AddMonths(1) > DateTime.Today);
                    // In this stub a session is authorized only by the Luhn check, the expiry date
                    // and the format of cvc2, and the Amount stored on the session is never
                    // checked; the real Windcave service sends the card to the card's bank for
                    // authorization.
                    session["Authorized"] = cvcOk && expiryOk && (number == null ? Bool(session, "SavedCard") : Luhn(number));
                    session["TransactionId"] = Bool(session, "Authorized") ? Guid.NewGuid().ToString("N") : null;
                    return Ok(new { id, links = new[] { new { rel = "done", href = $"{Base(c)}/windcave/sessions/{id}/done" } } });
                }
            });

            v3.MapPost("integrations/taguchi/sync", () => Ok(true, 201));

            app.MapGet("/taguchi/t", (HttpContext c) =>
            {
                lock (s.Gate)
                {
                    s.TaguchiEvents.Add(new JsonObject { ["Query"] = c.Request.QueryString.Value });
                    return Ok(new { });
                }
            });

            // What the tracker recorded, as its reports would show it.
            app.MapGet("/taguchi/events", () =>
            {
                lock (s.Gate)
                {
                    return Ok(s.TaguchiEvents.Select(x => x.DeepClone()).ToList());
                }
            });
        }

        private static JsonObject GiftCard(Store s, JsonObject request) =>
            s.GiftCards.FirstOrDefault(x => Str(x, "CardNumber") == Str(request, "CardNumber") && Str(x, "Pin") == Str(request, "Pin")
                && (request["Provider"] == null || Str(x, "Provider") == Provider(request["Provider"])));

        /// <summary>An AccountProviderType sent as its number or its name, as its name.</summary>
        private static string Provider(JsonNode value) =>
            value == null ? Providers[0] : int.TryParse(value.ToJsonString(), out var n) ? Providers[n] : value.GetValue<string>();

        /// <summary>
        /// Why the member cannot be charged this payment, or null: a wallet checkout (TrsCheckoutV2)
        /// charges the Apple Pay or Google Pay token it carries, any other provider a card the member
        /// saved with that provider.
        /// </summary>
        private static string ChargeError(Member m, JsonNode payment)
        {
            if (Str(payment, "PaymentProvider") is "4" or "TrsCheckoutV2")
            {
                return Str(payment?["GooglePayToken"]?["PaymentData"], "signedMessage") == null && payment?["ApplePayToken"] is not JsonObject
                    ? "wallet payment without a wallet token" : null;
            }

            return m.Cards.Any(x => Int(x, "PaymentProvider") == Int(payment, "PaymentProvider")) ? null : "no saved card of that payment provider";
        }

        private static Guid Transaction(Store s, decimal amount, int status, long? orderId)
        {
            var id = Guid.NewGuid();
            s.Payments[id] = new JsonObject(NodeOptions) { ["Amount"] = amount, ["Status"] = status, ["OnlineOrderId"] = orderId };
            return id;
        }

        /// <summary>
        /// A new Windcave session and the URL its card form posts to; SavedCard: its payment account
        /// is a card the signed-in member saved.
        /// </summary>
        private static IResult WindcaveSession(HttpContext c, Store s, JsonObject request)
        {
            lock (s.Gate)
            {
                var id = Guid.NewGuid().ToString("N");
                var saved = Me(c, s)?.Cards.Any(x => Lng(x, "Id") == Lng(request, "PaymentAccountId")) == true;
                s.WindcaveSessions[id] = new JsonObject(NodeOptions) { ["Amount"] = Dec(request, "Amount"), ["PaymentAccountId"] = Lng(request, "PaymentAccountId"), ["SavedCard"] = saved, ["Authorized"] = false };
                var url = $"{Base(c)}/windcave/sessions/{id}";
                return Ok(new { SessionId = id, Url = url, AjaxPostUrl = url });
            }
        }

        private static bool Luhn(string number)
        {
            if (number.Length < 12 || !number.All(char.IsDigit)) return false;
            var sum = number.Reverse().Select((ch, i) => { var d = (ch - '0') * (i % 2 == 1 ? 2 : 1); return d > 9 ? d - 9 : d; }).Sum();
            return sum % 10 == 0;
        }
    }
}
