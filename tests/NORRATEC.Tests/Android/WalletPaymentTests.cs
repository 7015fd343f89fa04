/*
 * Checks the Google Pay payment service against the backend for a newly signed-up member with one
 * order, created before the service is resolved. With a card token set on PaymentsClient, Google
 * Pay is offered, the payment of 9 and a top-up of 10 succeed, and the backend shows the order
 * paid and the balance raised. Without a token, every call fails and the backend receives no
 * payment request.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Gms.Wallet;
using ApiService.DTO.Enums;
using ApiService.Interfaces;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Core.Payments.Models;
using Xunit;

namespace NORRATEC.Tests.AndroidShared
{
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class WalletPaymentTests : AndroidTestBase
    {
        /// <summary>
        /// The gateway token Google Pay hands out for the user's card (ECv2 form).
        /// </summary>
        private const string CardToken = "{\"signature\":\"MEQCIB\",\"protocolVersion\":\"ECv2\",\"signedMessage\":\"{\\\"encryptedMessage\\\":\\\"ZW5j\\\"}\"}";

        [Fact]
        public async Task With_a_card_Google_Pay_pays_the_order_and_tops_up_the_account()
        {
            StartOnPhone();
            await SignUpAsync();
            var orderId = await CreateOrderAsync();
            // The token gives Google Pay a card to return; it is set before any payment call.
            PaymentsClient.TestCardToken = CardToken;
            var payments = Resolve<IPlatformPaymentService>();

            Assert.True(await payments.CanMakePaymentsAsync());
            // Pays the 9 owed on the order.
            Assert.True((await payments.PayAsync(new PlatformPaymentPurchaseRequest(orderId, null, 9m, null, null))).IsSuccess);
            Assert.True((await payments.TopUpAsync(new PlatformPaymentChargeTopUpRequest(10m, AccountProviderType.TASK))).IsSuccess);

            // Nothing is left to pay on the order, and the new member's balance equals the top-up
            // of 10.
            Assert.Equal(0m, (await Resolve<IOnlineOrderService>().GetOnlineOrderAsync(orderId, CancellationToken.None)).Response.TotalLeftToPay);
            Assert.Equal(10m, (await Resolve<IAccountProviderService>().GetAccountBalanceAsync(AccountProviderType.TASK, CancellationToken.None)).Response.Balance);
            // Only the app's activity was ever started during the payments.
            Assert.Same(Activity, Instrumentation.Activities.Single());
            Assert.Empty(LoggedErrors);
        }

        [Fact]
        public async Task Without_a_card_Google_Pay_is_not_offered_and_a_payment_ends_unpaid()
        {
            StartOnPhone();
            await SignUpAsync();
            var orderId = await CreateOrderAsync();
            var payments = Resolve<IPlatformPaymentService>();

            Assert.False(await payments.CanMakePaymentsAsync());
            Assert.False((await payments.PayAsync(new PlatformPaymentPurchaseRequest(orderId, null, 9m, null, null))).IsSuccess);
            Assert.False((await payments.TopUpAsync(new PlatformPaymentChargeTopUpRequest(10m, AccountProviderType.TASK))).IsSuccess);

            // The order still owes the full 9.
            Assert.Equal(9m, (await Resolve<IOnlineOrderService>().GetOnlineOrderAsync(orderId, CancellationToken.None)).Response.TotalLeftToPay);
            // The backend received no request on either the order payment path or the card top-up
            // path.
            Assert.DoesNotContain(BackendRequests, path => path.EndsWith("/pay") || path.EndsWith("/topUp/creditCard"));
            Assert.Same(Activity, Instrumentation.Activities.Single());
        }
    }
}
