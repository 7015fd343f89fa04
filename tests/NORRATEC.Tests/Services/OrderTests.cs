/*
 * Walks online orders through their life: creation, reading, recalculation and update, emails,
 * ordering settings, and payment by points, card or stored account, or cancellation. Cards are
 * added with a token fetched straight from the tokenizer named in the card settings. The hosted
 * payment session is driven by posting to its URL. Both of these go through one shared HttpClient.
 * Status reads after each step show the order moving from Created to Validated or Canceled. The
 * last two tests show errors reaching the caller either as a logged exception or as a response
 * code.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml;
using ApiService.Common.Enums;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.CreditCard;
using ApiService.DTO.CreditCard.Windcave;
using ApiService.DTO.Enums;
using ApiService.DTO.OnlineOrder;
using Xunit;

namespace NORRATEC.Tests.Services
{
    public class OrderTests
    {
        private static readonly CancellationToken None = CancellationToken.None;
        /// <summary>
        /// One client, reused for the direct calls to the tokenizer and the payment session, which
        /// go around the Api clients.
        /// </summary>
        private static readonly HttpClient Http = new HttpClient();

        [Fact]
        public async Task Online_order_from_creation_to_payment_by_points()
        {
            var api = new Api();
            await api.SignUpAsync();
            var orders = api.Orders;

            var order = await api.CreateOrderAsync();
            // A fresh order from CreateOrderAsync has 9 left to pay. The card and account tests
            // charge exactly this amount.
            Assert.Equal(9m, order.TotalLeftToPay);
            Assert.Equal(order.Id, (await orders.GetOnlineOrderAsync(order.Id, None)).Response.Id);
            Assert.Single((await orders.GetOnlineOrdersAsync(new OnlineOrderRequestArgs { LocationNo = new[] { 1 } }, None)).Response.Items);
            Assert.Equal(OnlineOrderStatus.Created, (await orders.GetOnlineOrderStatusAsync(order.Id, None)).Response);

            // Items are replaced on the local model, and the recalculated total is checked before
            // the update is sent.
            order.Items = new[] { new OnlineOrderItemModel { PLU = 1001, Quantity = 1 }, new OnlineOrderItemModel { PLU = 2001, Quantity = 2 } };
            Assert.Equal(14.5m, (await orders.RecalculateOrderAsync(order, true)).Response.TotalSaleValueFinal);
            Assert.True((await orders.UpdateOnlineOrderAsync(order)).Response);
            Assert.True((await orders.SendOrderConfirmationEmailAsync(order.Id)).Response);
            Assert.True((await orders.SendOnlineOrderReceiptEmailAsync(order.Id)).Response);

            Assert.Equal(10, (await orders.GetOnlineOrderMinimumPickupTimeAsync(1, None)).Response);
            Assert.Equal(OnlineOrderingStatus.Available, (await orders.GetOnlineOrderingStatusAsync(1, None)).Response);
            Assert.Equal(2, (await orders.GetOrderTypesAsync(None)).Response.Count());
            Assert.Equal(2, (await orders.GetProductAccrualRateAsync(1, new long[] { 1001, 2002 }, None)).Response.Items.Count());
            Assert.Equal(10m, (await orders.GetProductRedemptionRateAsync(1, None)).Response);

            // Paying by points returns one entry and moves the order from Created to Validated.
            Assert.Single((await orders.PayByPointsAsync(order.Id)).Response);
            Assert.Equal(OnlineOrderStatus.Validated, (await orders.GetOnlineOrderStatusAsync(order.Id, None)).Response);

            // A second order is used for cancellation, since the first is already validated.
            var other = await api.CreateOrderAsync();
            Assert.True((await orders.CancelOnlineOrderAsync(other.Id)).Response);
            Assert.Equal(OnlineOrderStatus.Canceled, (await orders.GetOnlineOrderStatusAsync(other.Id, None)).Response);
        }

        [Fact]
        public async Task Cards_payments_and_gateway_sessions()
        {
            var api = new Api();
            await api.SignUpAsync();
            var cards = api.Cards;

            var tokenizer = (await cards.GetCardConnectSettingsAsync(1, None)).Response.ApiUrl;
            var xml = new XmlDocument();
            // The tokenizer answers in XML. The token is the text of its data element, and that
            // token is what the card is added with.
            xml.LoadXml(await Http.GetStringAsync($"{tokenizer}/cardsecure/cs?action=CE&data=4111111111111111&type=xml"));
            var card = (await cards.AddCreditCardAsync(new CreditCardRequest
            {
                CardType = CreditCardType.Visa, ExpirationDate = DateTime.Today.AddYears(2), Token = xml.GetElementsByTagName("data")[0].InnerText, PaymentProvider = PaymentProvider.CardConnect,
            })).Response;
            Assert.Equal(HttpResponseStatusCode.Success, (await cards.GetCreditCardsAsync(None)).ResponseCode);
            // The stored card shows only its last four digits behind asterisks.
            Assert.Equal("**** 1111", (await cards.GetCreditCardsAsync(None)).Response.Items.Single().DisplayName);

            var order = await api.CreateOrderAsync();
            // SetOrderAsValidatedOnSuccess makes a completed payment also validate the order, as
            // the status read below checks.
            var payment = await cards.PayAsync(order.Id, new PaymentRequest { PaymentProvider = PaymentProvider.CardConnect, Amount = 9m, SetOrderAsValidatedOnSuccess = true });
            Assert.Equal(PaymentTransactionStatus.Completed, (await cards.GetTransactionStatusAsync(payment.Response.TransactionId, None)).Response.Status);
            Assert.Equal(OnlineOrderStatus.Validated, (await api.Orders.GetOnlineOrderStatusAsync(order.Id, None)).Response);

            Assert.NotNull((await cards.GetWindcaveSettingsAsync(None)).Response.Url);
            Assert.NotNull((await cards.GetWindcaveSettingsAsync(1, None)).Response.Url);
            // A purchase session for location 1, the new card and 9 gives a URL to post card
            // details to. The id in the reply is then used to read the session status.
            var session = (await cards.GetWindcaveSettingsAsync(new WindcavePurchaseSessionRequest(1, card.Id, 9m))).Response.AjaxPostUrl;
            var posted = await Http.PostAsync(session, new StringContent("{\"card\":{\"cvc2\":\"123\"}}", Encoding.UTF8, "application/json"));
            var id = Newtonsoft.Json.Linq.JObject.Parse(await posted.Content.ReadAsStringAsync())["id"].ToString();
            var status = await cards.GetWindcaveSessionStatusAsync(id, None);
            Assert.Equal(HttpResponseStatusCode.Success, status.ResponseCode);
            Assert.True(status.Response.IsTransactionAuthorized);
            Assert.True((await cards.RemoveCreditCardAsync(card.Id)).Response.IsSuccess);
            Assert.Empty((await cards.GetCreditCardsAsync(None)).Response.Items);
        }

        [Fact]
        public async Task Account_balance_gift_card_top_up_then_charge()
        {
            var api = new Api();
            await api.SignUpAsync();
            var accounts = api.Accounts;
            var giftCard = new GiftCardAccountTopUpBusinessModel("7000000000000002", "5678", AccountProviderType.TASK, null);

            // Validating the gift card reports its balance of 20. The top-up then brings the
            // member's account balance to 20.
            Assert.Equal(20m, (await accounts.ValidateGiftCardAsync(giftCard)).Response.Balance);
            Assert.True((await accounts.TopUpWithGiftCardAsync(giftCard)).Response.IsSuccess);
            Assert.Equal(20m, (await accounts.GetAccountBalanceAsync(AccountProviderType.TASK, None)).Response.Balance);
            Assert.True((await accounts.ValidateAccountAsync(new ValidateAccountBusinessModel { CardNumber = "7000000000000001", Pin = "1234", Provider = AccountProviderType.TASK })).Response.IsValid);

            var order = await api.CreateOrderAsync();
            await accounts.ChargeAccountAsync(order.Id, new AccountChargeRequest(9m, order.Id, true, AccountProviderType.TASK));

            // Worked: 20 from the gift card minus the 9 charged leaves 11. The true flag in the
            // charge request validated the order.
            Assert.Equal(11m, (await accounts.GetAccountBalanceAsync(AccountProviderType.TASK, None)).Response.Balance);
            Assert.Equal(OnlineOrderStatus.Validated, (await api.Orders.GetOnlineOrderStatusAsync(order.Id, None)).Response);
        }

        [Fact]
        public async Task A_declined_account_charge_throws_and_is_logged()
        {
            var api = new Api();
            await api.SignUpAsync();
            var order = await api.CreateOrderAsync();

            // Without a top-up, the same charge that succeeds in the previous test is declined,
            // and ChargeAccountAsync throws a plain Exception.
            var error = await Assert.ThrowsAsync<Exception>(() => api.Accounts.ChargeAccountAsync(order.Id, new AccountChargeRequest(9m, order.Id, true, AccountProviderType.TASK)));

            Assert.Contains($"order {order.Id}: Failed", error.Message);
            // The very exception thrown is expected among the errors collected by the pipeline's
            // logger.
            Assert.Contains(error, api.Pipeline.Logger.Errors);
        }

        [Fact]
        public async Task Failed_order_steps_reach_the_caller()
        {
            var api = new Api();
            await api.SignUpAsync();
            // Quantity 20 gives a larger order, which paying by points must reject with
            // BadRequest.
            var order = await api.CreateOrderAsync(quantity: 20);

            var byPoints = await api.Orders.PayByPointsAsync(order.Id);
            // The first cancel's result is ignored. Cancelling again and paying the canceled order
            // both give Conflict.
            await api.Orders.CancelOnlineOrderAsync(order.Id);
            var cancelAgain = await api.Orders.CancelOnlineOrderAsync(order.Id);
            var payCanceled = await api.Cards.PayAsync(order.Id, new PaymentRequest { Amount = 1m });
            // An unknown order id gives NotFound instead of an exception.
            var unknown = await api.Orders.GetOnlineOrderAsync(987654321, None);

            Assert.Equal(HttpResponseStatusCode.BadRequest, byPoints.ResponseCode);
            Assert.Equal(HttpResponseStatusCode.Conflict, cancelAgain.ResponseCode);
            Assert.False(cancelAgain.Response);
            Assert.Equal(HttpResponseStatusCode.Conflict, payCanceled.ResponseCode);
            Assert.Equal(HttpResponseStatusCode.NotFound, unknown.ResponseCode);
        }
    }
}
