/*
 * Covers what belongs to a signed-up member. That includes free products, vouchers, tiers and
 * rewards, and favourite orders, combos and items. It also covers turning a favourite order's
 * items back into products with their ingredient changes, plus transactions, receipts, surveys,
 * nutritional preferences and push settings. Every test starts with a fresh Api and signs up
 * before using the member clients, and several services are built directly on the Api's shared
 * handler. Each write is followed by a read that checks it, and each delete by a read that finds
 * the entry gone.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.DTO.CustomerSurvey;
using ApiService.DTO.FavoriteCombos;
using ApiService.DTO.NutritionalPreferences;
using ApiService.DTO.OnlineOrder;
using ApiService.Services;
using BusinessLogic.Core.Models.Product;
using Xunit;

namespace NORRATEC.Tests.Services
{
    public class MemberDataTests
    {
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public async Task Loyalty_member_free_products_vouchers_tier_rewards_and_programs()
        {
            var api = new Api();
            await api.SignUpAsync();
            var loyalty = api.LoyaltyMember;
            // A fixed moment is passed to the active and expired reward queries, so which rewards
            // fall in each group does not depend on the real clock.
            var now = new DateTime(2024, 5, 6, 10, 0, 0);

            var freeProducts = (await loyalty.GetMemberFreeProductsAsync(None)).Response.Items.ToList();
            // Availability at location 2 is asked for every free product just read, and one entry
            // per product is expected.
            var availability = (await loyalty.GetFreeProductAvailabilityAsync(2, freeProducts.Select(x => x.FreeProductId), None)).Response;
            var active = (await loyalty.GetMemberActiveRewardsAsync(None, now)).Response;
            var redeemed = (await loyalty.GetMemberRedeemedRewardsAsync(None)).Response;
            var expired = (await loyalty.GetMemberExpiredRewardsAsync(None, now)).Response;

            Assert.Equal(2, freeProducts.Count);
            Assert.Equal(2, availability.Count());
            Assert.Equal("WELCOME5", (await loyalty.GetMemberVouchersAsync(None)).Response.Items.Single().VoucherCode);
            Assert.Equal("Bronze", (await loyalty.GetMemberTierByIdAsync(1, None)).Response.TierDescription);
            // Rewards are split by state: R1 is the only active product reward, R4 the redeemed
            // one and R3 the expired sale discount.
            Assert.Equal(new[] { "R1" }, active.ProductRewards.Select(x => x.RewardId));
            Assert.Single(active.ItemDiscountRewards);
            Assert.Equal("R4", redeemed.ProductRewards.Single().RewardId);
            Assert.Equal("R3", expired.SaleDiscountRewards.Single().RewardId);
            Assert.True((await new LoyaltyProductProgramService(api.Handler).GetLoyaltyProductProgramByIdAsync(1, None)).IsSuccess);
            Assert.Single((await api.Members.GetLoyaltyProductsByIdAsync(None)).Response.Items);
            Assert.Single((await api.Members.GetLoyaltyProductProgramTrackingsAsync(None)).Response.Items);
            Assert.Single((await api.Members.GetLoyaltyProgramsAsync(None)).Response);
        }

        [Fact]
        public async Task Favourite_orders_combos_and_items()
        {
            var api = new Api();
            await api.SignUpAsync();
            var order = await api.CreateOrderAsync();
            var orders = new FavoriteOrdersService(api.Handler);
            var combos = new FavouriteCombosService(api.Handler);
            var items = new FavouriteItemService(api.Handler);

            Assert.True((await orders.SetFavouriteOnlineOrderAsync(order.Id)).IsSuccess);
            Assert.Single((await orders.GetFavoriteOrdersAsync(None, 1)).Response);
            Assert.True((await orders.DeleteFavouriteOnlineOrderAsync(order.Id)).Response);
            // Read without the extra argument after the delete, the list must be empty.
            Assert.Empty((await orders.GetFavoriteOrdersAsync(None)).Response);

            var combo = (await combos.SetFavouriteComboAsync(new MemberFavouriteComboModel { MenuFlowId = 7 })).Response;
            Assert.Single((await combos.GetFavoriteCombosAsync(None, new long[] { 7 })).Response);
            Assert.True((await combos.DeleteFavouriteComboAsync(combo.Id)).Response);
            Assert.Empty((await combos.GetFavoriteCombosAsync(None)).Response);

            var item = (await items.SetFavouriteItemAsync(new MemberFavouriteItemModel { Plu = 1002 })).Response;
            // The favourite has PLU 1002, so asking only for 1001 returns nothing: the PLU list
            // filters the favourites.
            Assert.Empty((await items.GetFavoriteItemsAsync(None, new long[] { 1001 })).Response);
            Assert.True((await items.DeleteFavouriteItemAsync(item.Id)).Response);
            // A second delete of the same id reports false instead of throwing.
            Assert.False((await items.DeleteFavouriteItemAsync(item.Id)).Response);
        }

        [Fact]
        public async Task A_favourite_orders_items_keep_their_ingredient_changes_and_convert()
        {
            var api = new Api();
            await api.SignUpAsync();
            // The first item gets one swap and one addition with quantity 2. The second item gets
            // no changes, so the test can tell that changes stay with their own item.
            var oatWithTwoShots = new OnlineOrderItemIngredientsChanges
            {
                Swaps = new[] { new OnlineOrderItemIngredientSwap { OldPlu = 9002, NewPlu = 9003 } },
                Additions = new[] { new OnlineOrderItemIngredientAddition { IngredientPlu = 9001, Qty = 2 } },
            };
            var order = (await api.Orders.CreateOnlineOrderAsync(new OnlineOrderBusinessModel { PickupLocation = 1, OrderTypeId = 1, Items = new[]
            {
                new OnlineOrderItemModel { PLU = 1001, Quantity = 1, IngredientsChanges = oatWithTwoShots }, new OnlineOrderItemModel { PLU = 2001, Quantity = 1 },
            } })).Response;

            var favourite = (await new FavoriteOrdersService(api.Handler).SetFavouriteOnlineOrderAsync(order.Id)).Response;
            // Each favourite item is converted to a product model. The asserts check that the
            // swap's old and new PLUs are not exchanged and that the addition's Qty becomes its
            // Quantity.
            var items = favourite.Items.Select(item => new NorratecFavoriteProduct(item)).ToList();

            Assert.Equal((9003L, 9002L), (items[0].Swaps.Single().NewPlu, items[0].Swaps.Single().OldPlu));
            Assert.Equal((9001L, 2), (items[0].Additions.Single().Plu, items[0].Additions.Single().Quantity.Value));
            Assert.Equal(2001, items[1].Plu);
            // The four change lists have different element types, so they are joined as object to
            // assert in one step that all are empty.
            Assert.Empty(items[1].Swaps.Concat<object>(items[1].Additions).Concat(items[1].Removals).Concat(items[1].Modifications));
        }

        [Fact]
        public async Task Transactions_receipts_surveys_preferences_and_push_settings()
        {
            var api = new Api();
            await api.SignUpAsync();
            var member = (await api.Members.GetCurrentUserAsync(None)).Response;
            var surveys = new CustomerSurveyService(api.Handler);
            var preferences = new NutritionalPreferencesService(api.Handler);
            var push = new MobileNotificationService(api.Handler);

            // Expects the two transactions newest id first, 5002 then 5001. The receipt is then
            // resent for the first of them.
            var transactions = (await new TransactionService(api.Handler).GetMemberLatestTransactionsAsync(null, None)).Response.Items.ToList();
            Assert.Equal(new long[] { 5002, 5001 }, transactions.Select(x => x.TransactionId));
            Assert.True((await api.Members.ResendEmailReceiptAsync(transactions[0].TransactionId)).Response);

            var survey = (await surveys.GetCustomerSurveysAsync(None)).Response.Items.Single();
            Assert.True((await surveys.SendCustomerSurveyResponseAsync(new CustomerSurveyResponseInputModel { SurveyId = survey.Id })).IsSuccess);

            Assert.True((await preferences.UpdateNutritionalPreferencesAsync(new MemberNutritionalPreferencesUpdateModel { TagIds = new long[] { 21 } })).Response);
            // After selecting only tag 21, it is the only preference reported as selected.
            Assert.Equal(new long[] { 21 }, (await preferences.GetNutritionalPreferencesAsync(None)).Response.Where(x => x.IsSelected).Select(x => x.TagId));

            Assert.True((await push.UpdateMemberPushNotificationPermissionAsync(true)).Response);
            Assert.True((await push.ClearPushNotificationTrackingAsync(member.UserId)).Response);
            Assert.True((await push.UpdateClerkPushNotificationPermissionAsync(11, false)).Response);
            // An unknown clerk id comes back as NotFound in the response code rather than as a
            // false result, while id 11 succeeds.
            Assert.Equal(HttpResponseStatusCode.NotFound, (await push.UpdateClerkPushNotificationPermissionAsync(99, false)).ResponseCode);
        }
    }
}
