/*
 * Tests the clerk and product business logic with its caching, and the conversion of a loyalty
 * member's rewards into reward models. RewardsSubject and ActiveRewardsAssignment give a concrete
 * assignment over the generic RewardsAssignmentsBase, and its payload conversion flattens product,
 * menu-flow and sale-discount rewards into one read-only list. Caching is checked with a second
 * Shop over the first one's CacheFolder, or with one pointed at Api.ClosedUrl() where server calls
 * fail, so any success there can only come from the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.DTO.Enums;
using ApiService.DTO.Product;
using ApiService.DTO.Rewards;
using ApiService.Interfaces;
using BusinessLogic.Core.Models.Rewards;
using BusinessLogic.Services.Assignments;
using LocalStorageService.DTO.Clerks;
using LocalStorageService.DTO.Product;
using NORRATEC.Extensions.Collections;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Tests.Cache;
using NORRATEC.Tests.Services;
using Xunit;

namespace NORRATEC.Tests.BusinessLogic
{
    /// <summary>
    /// An empty subclass that fixes the generic subject type ActiveRewardsAssignment needs.
    /// </summary>
    internal sealed class RewardsSubject : NorratecSubject<IReadOnlyCollection<NorratecRewardBase>>
    {
    }

    /// <summary>The app's active-rewards assignment: the member's rewards as the framework's reward models.</summary>
    internal sealed class ActiveRewardsAssignment : RewardsAssignmentsBase<RewardsSubject>
    {
        public ActiveRewardsAssignment(RewardsSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider semaphores, ILoyaltyMemberService loyaltyMemberService)
            : base(subject, requestHandler, semaphores, loyaltyMemberService) { }

        /// <summary>
        /// Product rewards come first, then menu-flow rewards, then discount rewards. The first
        /// Select casts to the base type so the later Concat calls line up on NorratecRewardBase.
        /// The list is wrapped in a ValueTask that has already completed.
        /// </summary>
        protected override ValueTask<IReadOnlyCollection<NorratecRewardBase>> ConvertPayloadToModelAsync(GetMemberRewardsResponseModel payload, object argument,
            CancellationToken cancellationToken, bool forceRefresh) =>
            new ValueTask<IReadOnlyCollection<NorratecRewardBase>>(payload.ProductRewards.Select(x => (NorratecRewardBase)new NorratecProductReward(x))
                .Concat(payload.MenuFlowRewards.Select(x => new NorratecMenuFlowReward(x)))
                .Concat(payload.SaleDiscountRewards.Select(x => new NorratecDiscountReward(x)))
                .ToReadOnlyList());
    }

    public class ClerkProductRewardTests
    {
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public async Task The_current_clerk_is_fetched_once_and_read_back_from_the_cache()
        {
            using var shop = new Shop();
            await shop.LogClerkInAsync();

            // Needs the session saved by LogClerkInAsync, and the fetched clerk is also written to
            // the shop's cache.
            var clerk = await shop.Clerks.GetClerkAsync<CacheableLocalClerkBusinessModel>(None);

            Assert.True(clerk.IsSuccess, clerk.ResponseCode.ToString());
            Assert.Equal((11L, "Ana"), (clerk.Response.ClerkId, clerk.Response.ClerkName));
            // A second Shop over the same folder acts as a restart. GetCurrentClerk returns
            // without awaiting anything, so its clerk comes from the cache.
            using var restarted = new Shop(cache: shop.Cache);
            Assert.Equal(11L, restarted.Clerks.GetCurrentClerk<CacheableLocalClerkBusinessModel>().Response.ClerkId);
        }

        [Fact]
        public async Task Without_a_clerk_session_the_fetch_fails_and_nothing_is_cached()
        {
            using var shop = new Shop();

            // No login has run, so there are no tokens to send.
            var clerk = await shop.Clerks.GetClerkAsync<CacheableLocalClerkBusinessModel>(None);

            Assert.False(clerk.IsSuccess);
            Assert.Null(clerk.Response);
            // A failed fetch leaves no clerk behind for the cache read.
            Assert.Null(shop.Clerks.GetCurrentClerk<CacheableLocalClerkBusinessModel>().Response);
        }

        [Fact]
        public async Task Product_categories_come_from_the_server_once_then_from_the_cache()
        {
            using var cache = new CacheFolder();
            // This Shop is disposed before the offline one starts, but the folder survives because
            // it was passed in.
            using (var shop = new Shop(cache: cache))
            {
                var categories = await shop.Products.GetProductCategoriesAsync<CacheableLocalProductCategoryLookupModel>(None);
                Assert.Equal(HttpResponseStatusCode.Success, categories.ResponseCode);
                Assert.Equal(4, categories.Response.Count());
            }

            // Pointed at Api.ClosedUrl(), so the four categories below can only come from the
            // cache filled above.
            using var offline = new Shop(Api.ClosedUrl(), cache);
            var cached = await offline.Products.GetProductCategoriesAsync<CacheableLocalProductCategoryLookupModel>(None);
            Assert.Equal(4, cached.Response.Count());
            // forceUpdate bypasses the cache, so against the closed URL the call fails.
            var forced = await offline.Products.GetProductCategoriesAsync<CacheableLocalProductCategoryLookupModel>(None, forceUpdate: true);
            Assert.False(forced.IsSuccess);
            // the forced update emptied the cache before asking, so the next read asks again
            Assert.False((await offline.Products.GetProductCategoriesAsync<CacheableLocalProductCategoryLookupModel>(None)).IsSuccess);
        }

        [Fact]
        public async Task The_members_active_rewards_become_product_and_menu_flow_rewards()
        {
            using var shop = new Shop();
            // The loyalty calls below need a signed-up member.
            await shop.Api.SignUpAsync();
            // The assignment uses the Api's handler, semaphore provider and loyalty member
            // service.
            var assignment = new ActiveRewardsAssignment(new RewardsSubject(), shop.Api.Handler, shop.Api.Semaphores, shop.Api.LoyaltyMember);

            var rewards = await assignment.GetRewardsAsync(None);

            var product = Assert.Single(rewards.OfType<NorratecProductReward>());
            // A product reward carries its reward id, the product's PLU and id, a zero price and a
            // quantity of 1.
            Assert.Equal(("R1", 2001L, 201L, 0m, 1), (product.Id, product.Plu, product.ProductId, product.TotalPrice, product.Quantity));
            var menuFlow = Assert.Single(rewards.OfType<NorratecMenuFlowReward>());
            Assert.Equal((7, Cart.Interfaces.NorratecCartItemType.RewardMenuFlow), (menuFlow.MenuFlowId, menuFlow.Type));
            Assert.Equal(new Uri("https://images.example.test/rewards/R5-list.png"), menuFlow.ForListImage);
            Assert.All(rewards, reward => Assert.False(reward.IsExpired));

            // Expired rewards come from a separate call that takes the current time, and the
            // single sale-discount reward there must report IsExpired.
            var expired = (await shop.Api.LoyaltyMember.GetMemberExpiredRewardsAsync(None, DateTime.Now)).Response;
            var discount = new NorratecDiscountReward(Assert.Single(expired.SaleDiscountRewards));
            Assert.True(discount.IsExpired);
        }

        [Fact]
        public async Task A_product_reward_becomes_a_cart_product_from_its_recipe()
        {
            using var shop = new Shop();
            await shop.Api.SignUpAsync();
            var rewards = await new ActiveRewardsAssignment(new RewardsSubject(), shop.Api.Handler, shop.Api.Semaphores, shop.Api.LoyaltyMember).GetRewardsAsync(None);
            var reward = rewards.OfType<NorratecProductReward>().Single();
            // The recipe is fetched by the reward's ProductId and must be the only one returned.
            var recipe = (await shop.Api.Products.GetProductsWithIngredientsAsync(new[] { reward.ProductId }, 1, None)).Response.Single();

            // Built from the recipe and the reward instead of a menu item. It takes the muffin's
            // PLU and name and is submittable without any choices.
            var product = new ShopProduct(recipe, reward);

            Assert.Equal((2001L, "Blueberry Muffin", true), (product.Plu, product.Name, product.IsSubmittable));
        }
    }
}
