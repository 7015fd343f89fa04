/*
 * Tests the saved-card store behind IPaymentMethodsManager in CoreApp: listing, adding, removing,
 * marking one card as recently used, clearing, and recovery from unreadable stored data. The store
 * reads Xamarin.Essentials SecureStorage under "paymentMethods", as the third test shows by
 * writing that key directly. The process-wide collection keeps these tests from running alongside
 * others that share that storage. Logger errors tell a clean run from a logged failure.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Tests.Foundation;
using Xamarin.Essentials;
using Xunit;

namespace NORRATEC.Tests.Core
{
    [Collection(ProcessWideStateCollection.Name)]
    public sealed class SavedCardsTests : IDisposable
    {
        private readonly CoreApp _app = new CoreApp();
        private readonly IPaymentMethodsManager _cards;

        public SavedCardsTests() => _cards = _app.Get<IPaymentMethodsManager>();

        public void Dispose() => _app.Dispose();

        [Fact]
        public async Task Saved_cards_are_listed_added_removed_and_one_is_marked_recently_used()
        {
            Assert.Empty(await _cards.GetPaymentMethodsAsync());
            await _cards.AddPaymentMethodAsync(new PaymentData(1, "**** 1111", 1, new DateTime(2030, 1, 31), recentlyUsed: true));
            await _cards.AddPaymentMethodAsync(new PaymentData(2, "**** 2222", 2));
            await _cards.AddPaymentMethodAsync(new PaymentData(3, "**** 3333", 1));

            // Card 1 was added as recently used; marking card 2 clears that flag and lists card 2
            // after cards 1 and 3.
            await _cards.SetPaymentMethodToRecentlyUsedAsync(2);

            var cards = (await _cards.GetPaymentMethodsAsync()).ToList();
            Assert.Equal(new[] { (1L, false), (3L, false), (2L, true) }, cards.Select(c => (c.CardId, c.RecentlyUsed)));
            // The first card's number, type and expiry come back unchanged.
            Assert.Equal(("**** 1111", 1, new DateTime(2030, 1, 31)), (cards[0].CardNumber, cards[0].CardType, cards[0].ExpirationDate.Value));

            await _cards.RemovePaymentMethodAsync(3);

            Assert.Equal(new[] { 1L, 2L }, (await _cards.GetPaymentMethodsAsync()).Select(c => c.CardId));

            _cards.ClearPaymentMethods();

            Assert.Empty(await _cards.GetPaymentMethodsAsync());
            // The normal path must log no errors.
            Assert.Empty(_app.Logger.Errors);
        }

        [Fact]
        public async Task An_unknown_card_is_neither_marked_nor_removed()
        {
            await _cards.AddPaymentMethodAsync(new PaymentData(1, "**** 1111", 1, recentlyUsed: true));
            await _cards.AddPaymentMethodAsync(new PaymentData(2, "**** 2222", 2));

            // An unknown id changes nothing: card 1 keeps its flag and both cards remain.
            await _cards.SetPaymentMethodToRecentlyUsedAsync(9);
            await _cards.RemovePaymentMethodAsync(9);

            Assert.Equal(new[] { (1L, true), (2L, false) }, (await _cards.GetPaymentMethodsAsync()).Select(c => (c.CardId, c.RecentlyUsed)));
        }

        [Fact]
        public async Task Unreadable_saved_cards_read_as_none_and_the_next_card_starts_a_new_list()
        {
            await SecureStorage.SetAsync("paymentMethods", "[{ broken");

            // Unreadable stored data reads as an empty list and logs an error instead of throwing.
            Assert.Empty(await _cards.GetPaymentMethodsAsync());
            Assert.NotEmpty(_app.Logger.Errors);

            await _cards.AddPaymentMethodAsync(new PaymentData(4, "**** 4444", 1));

            // The next add starts a new list holding only card 4.
            Assert.Equal(4L, Assert.Single(await _cards.GetPaymentMethodsAsync()).CardId);
        }
    }
}
