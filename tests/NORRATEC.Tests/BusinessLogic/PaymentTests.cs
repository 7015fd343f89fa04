/*
 * Exercises the card service and account top-ups against a test Shop. The tests cover listing,
 * adding and removing saved cards; refusing a bad number or an expired card; telling a card's
 * brand from its number; tokenising and validating through Windcave; paying an order; and topping
 * up a balance. Most tests sign up first, because saving and charging cards needs a signed-in
 * member. A second Shop that never signs up stands in for a signed-out user. Outcomes are read
 * back through the same Api the shop talks to, for example an order's amount left to pay or an
 * account balance.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.DTO.AccountProvider;
using ApiService.DTO.CreditCard;
using ApiService.DTO.Enums;
using BusinessLogic.Shared.CreditCardBusinessLogic.Windcave;
using Xunit;

namespace NORRATEC.Tests.BusinessLogic
{
    public class PaymentTests
    {
        private static readonly CancellationToken None = CancellationToken.None;
        /// <summary>
        /// Error page handed to the Windcave validation requests; nothing here follows it.
        /// </summary>
        private const string ErrorPage = "https://app.example.test/payment-error";

        /// <summary>
        /// The card number travels in DisplayName, and the expiry is today plus yearsValid years,
        /// so -1 gives a card that expired a year ago.
        /// </summary>
        private static CreditCardBusinessModel Card(string number, int yearsValid = 2) => new CreditCardBusinessModel
        {
            DisplayName = number, CardType = CreditCardType.Visa, ExpirationDate = DateTime.Today.AddYears(yearsValid), PaymentProvider = PaymentProvider.CardConnect,
        };

        [Fact]
        public async Task Cards_are_listed_added_through_the_tokenizer_and_removed()
        {
            using var shop = new Shop();
            await shop.Api.SignUpAsync();

            // A freshly signed-up member starts with no saved cards.
            Assert.Empty((await shop.Cards.GetCreditCardsAsync(None)).Response);
            var added = await shop.Cards.AddCreditCardAsync(Card("4111 1111 1111 1111"), 1, None);
            Assert.True(added.IsSuccess, added.ResponseCode.ToString());
            // The stored card shows only its last four digits behind a mask, not the number that
            // was sent.
            Assert.Equal("**** 1111", added.Response.DisplayName);

            var listed = Assert.Single((await shop.Cards.GetCreditCardsAsync(None)).Response);
            // The tuple checks id and brand in one assertion.
            Assert.Equal((added.Response.Id, CreditCardType.Visa), (listed.Id, listed.CardType));
            Assert.True((await shop.Cards.RemoveCreditCardAsync(listed.Id)).Response);
            Assert.Empty((await shop.Cards.GetCreditCardsAsync(None)).Response);
            // Removing an id that is already gone reports false rather than throwing.
            Assert.False((await shop.Cards.RemoveCreditCardAsync(listed.Id)).Response);
        }

        [Fact]
        public async Task A_card_number_the_tokenizer_refuses_or_an_expired_card_is_not_added()
        {
            using var shop = new Shop();
            await shop.Api.SignUpAsync();

            // The number differs from the accepted one only in its last digit; the tokenizer
            // refuses it, giving a ValidationError code with the exception attached.
            var refused = await shop.Cards.AddCreditCardAsync(Card("4111 1111 1111 1112"), 1, None);
            Assert.Equal(ApiService.Common.Enums.HttpResponseStatusCode.ValidationError, refused.ResponseCode);
            Assert.NotNull(refused.Exception);
            // A card that expired a year ago is not added either.
            Assert.False((await shop.Cards.AddCreditCardAsync(Card("4111 1111 1111 1111", -1), 1, None)).IsSuccess);
            // Neither failed attempt leaves a card behind.
            Assert.Empty((await shop.Cards.GetCreditCardsAsync(None)).Response);
        }

        [Theory]
        [InlineData("4111 1111 1111 1111", CreditCardType.Visa)]
        [InlineData("5555555555554444", CreditCardType.MasterCard)]
        [InlineData("2221000000000009", CreditCardType.MasterCard)]
        [InlineData("378282246310005", CreditCardType.AmericanExpress)]
        [InlineData("30569309025904", CreditCardType.DinersClub)]
        [InlineData("6011111111111117", CreditCardType.Discover)]
        [InlineData("3530111333300000", CreditCardType.JCB)]
        [InlineData("4111-1111-1111-1111", CreditCardType.Unknown)]
        public void Card_brand_from_the_number(string number, CreditCardType expected)
        {
            using var shop = new Shop();
            // The brand comes from the number alone; spaces between digit groups are accepted, but
            // the dashed form is expected to give Unknown.
            Assert.Equal(expected, shop.Cards.GetCreditCardType(number));
        }

        [Fact]
        public async Task Windcave_tokenizes_a_card_and_validates_only_a_saved_card_by_its_cvv()
        {
            using var shop = new Shop();
            await shop.Api.SignUpAsync();
            // The settings' Url is where the tokenising call is sent.
            var settings = (await shop.Api.Cards.GetWindcaveSettingsAsync(1, None)).Response;

            var session = await shop.Cards.GetWindcaveTokenAsync(settings.Url, new WindcaveCreditCard("4111111111111111", "12", "35", "123"), None);
            Assert.True(session.IsTransactionAuthorized);
            // The card is authorised without the shop recording any secure page URL.
            Assert.Empty(shop.SecurePages.Urls);

            var card = (await shop.Cards.AddCreditCardAsync(Card("4111 1111 1111 1111"), 1, None)).Response;
            // Validation refers to the saved card by its id and adds a CVV; success is shown by a
            // non-empty transaction id.
            var validation = await shop.Cards.ValidateWindcaveCardAsync(new WindcaveCardValidationRequest(1, card.Id, 1m, "123", ErrorPage), None);
            Assert.False(string.IsNullOrEmpty(validation.TransactionId));

            // A CVV with a non-digit, and an id that is not a saved card, both throw
            // ArgumentException instead of returning a failed result.
            await Assert.ThrowsAsync<ArgumentException>(() => shop.Cards.ValidateWindcaveCardAsync(new WindcaveCardValidationRequest(1, card.Id, 1m, "12x", ErrorPage), None));
            await Assert.ThrowsAsync<ArgumentException>(() => shop.Cards.ValidateWindcaveCardAsync(new WindcaveCardValidationRequest(1, 987654, 1m, "123", ErrorPage), None));
        }

        [Fact]
        public async Task An_order_is_paid_by_a_signed_in_members_saved_card_of_the_provider_and_a_closed_order_is_declined()
        {
            using var shop = new Shop();
            using var signedOut = new Shop();
            await shop.Api.SignUpAsync();
            var order = await shop.Api.CreateOrderAsync();
            // The request is reused throughout; SetOrderAsValidatedOnSuccess is why the order
            // later reads as Validated.
            var payment = new PaymentRequest { Amount = 9m, PaymentProvider = PaymentProvider.CardConnect, SetOrderAsValidatedOnSuccess = true };

            // With no saved card yet, the payment fails.
            Assert.False((await shop.Cards.PayAsync(order.Id, payment)).IsSuccess);
            await shop.Cards.AddCreditCardAsync(Card("4111 1111 1111 1111"), 1, None);
            // The signed-out shop fails even though the member now has a card.
            Assert.False((await signedOut.Cards.PayAsync(order.Id, payment)).IsSuccess);
            // The saved card belongs to CardConnect, so a request naming another provider fails.
            Assert.False((await shop.Cards.PayAsync(order.Id, new PaymentRequest { Amount = 9m, PaymentProvider = PaymentProvider.PaymentExpress })).IsSuccess);
            // The three failed attempts leave all 9 still owing.
            Assert.Equal(9m, (await shop.Api.Orders.GetOnlineOrderAsync(order.Id, None)).Response.TotalLeftToPay);

            Assert.True((await shop.Cards.PayAsync(order.Id, payment)).IsSuccess);
            Assert.Equal(OnlineOrderStatus.Validated, (await shop.Api.Orders.GetOnlineOrderStatusAsync(order.Id, None)).Response);

            var canceled = await shop.Api.CreateOrderAsync();
            Assert.True((await shop.Api.Orders.CancelOnlineOrderAsync(canceled.Id)).Response);
            // A canceled order declines payment.
            Assert.False((await shop.Cards.PayAsync(canceled.Id, new PaymentRequest { Amount = 9m })).IsSuccess);
        }

        [Fact]
        public async Task A_card_top_up_needs_a_signed_in_members_saved_card_and_raises_the_balance_after_its_transaction()
        {
            using var shop = new Shop();
            using var signedOut = new Shop();
            await shop.Api.SignUpAsync();
            // A 20 top-up of the TASK account, paid through CardConnect.
            var topUp = new CreditCardAccountTopUpBusinessModel(AccountProviderType.TASK, 20m, new PaymentRequest { Amount = 20m, PaymentProvider = PaymentProvider.CardConnect });

            // Unlike PayAsync, a failed top-up throws; here the member has no saved card yet.
            await Assert.ThrowsAnyAsync<Exception>(() => shop.Accounts.TopUpWithCreditCardAsync(topUp));
            await shop.Cards.AddCreditCardAsync(Card("4111 1111 1111 1111"), 1, None);
            await Assert.ThrowsAnyAsync<Exception>(() => signedOut.Accounts.TopUpWithCreditCardAsync(topUp));
            // The failed attempts leave the balance at zero.
            Assert.Equal(0m, (await shop.Api.Accounts.GetAccountBalanceAsync(AccountProviderType.TASK, None)).Response.Balance);

            await shop.Accounts.TopUpWithCreditCardAsync(topUp);

            Assert.Equal(20m, (await shop.Api.Accounts.GetAccountBalanceAsync(AccountProviderType.TASK, None)).Response.Balance);
            // A zero top-up with an empty payment request throws and leaves the balance at 20.
            await Assert.ThrowsAnyAsync<Exception>(() => shop.Accounts.TopUpWithCreditCardAsync(new CreditCardAccountTopUpBusinessModel(AccountProviderType.TASK, 0m, new PaymentRequest())));
            Assert.Equal(20m, (await shop.Api.Accounts.GetAccountBalanceAsync(AccountProviderType.TASK, None)).Response.Balance);
        }
    }
}
