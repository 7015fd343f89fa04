/*
 * Checks that a cart can still be ordered by matching each item against the venue's online menu
 * for the chosen pickup time, or now, read in the venue's time zone. Upsell items and free
 * products are left out of the check. Each remaining item takes one unit of stock from the first
 * enabled, in-stock menu product whose product id or menu flow id matches it; the cart passes when
 * every remaining item found one. A failed menu fetch is returned as that failure, and a cart with
 * nothing left to check passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Extensions;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using Cart.Interfaces;
using DTO = ApiService.DTO;
using NORRATEC.Extensions;

namespace BusinessLogic.Services
{
    public class ValidateOrderService : IValidateOrderService
    {
        private readonly IOnlineMenuService _onlineMenuService;

        public ValidateOrderService(IOnlineMenuService onlineMenuService)
        {
            _onlineMenuService = onlineMenuService;
        }

        public async Task<ServiceResult<bool>> ValidateAsync(IEnumerable<ICartItem> cartItems, ILocationModel location,
            DateTime? selectedPickUpTime, CancellationToken cancellationToken)
        {
            // Upsell ids come from menu-flow items; any cart item with one of these ids counts as
            // an ordered upsell.
            var upsellsIds = cartItems.Where(x => x is ICartMenuFlow y && y.UpsellMenuFlowId.HasValue)
                .Cast<ICartMenuFlow>().Select(x => x.UpsellMenuFlowId.Value);
            var upsellsOrdered = cartItems.Where(x => upsellsIds.Contains(x.OnlineMenuItemId));
            // Every item sharing an id with an item that has a free product is excluded, not just
            // the one flagged.
            var freeProductsIds = cartItems.Where(x => x is ICartProduct y && y.FreeProductId.HasValue).Select(x => x.OnlineMenuItemId);
            var freeProducts = cartItems.Where(x => freeProductsIds.Contains(x.OnlineMenuItemId));

            // Except returns distinct items by default equality, and these lazy queries are re-run
            // by Any, the loop and Count.
            var cartItemsWithoutFreeProducts = cartItems.Except(upsellsOrdered).Except(freeProducts);

            if (cartItemsWithoutFreeProducts.Any())
            {
                var locationTimeZone = location.TimeZoneId.ConvertWindowsToIanaTimeZone();
                var response = await _onlineMenuService.GetOnlineMenuAsync(location.LocationNo,
                   selectedPickUpTime.HasValue
                        ? selectedPickUpTime.Value.ConvertDateBetweenTimeZones(TimeZoneInfo.Local, locationTimeZone)
                        : DateTime.Now.ConvertDateBetweenTimeZones(TimeZoneInfo.Local, locationTimeZone), cancellationToken);

                // Menu fetch errors are passed back as a failed result instead of false.
                if (response.Exception != null)
                {
                    return response.Map<bool>();
                }

                var itemsForRemovingFromMenu = 0;

                foreach (var cartItem in cartItemsWithoutFreeProducts)
                {
                    foreach (var page in response.Response.Pages)
                    {
                        // Null stock counts as unlimited.
                        var product = page.Products.FirstOrDefault(x =>
                           (x.ProductId == cartItem.OnlineMenuItemId || cartItem.OnlineMenuItemId == x.MenuFlowId) &&
                            x.State == DTO.Enums.ProductExclusionState.Enabled && (x.StockAmount > 0 || x.StockAmount == null));

                        if (product != null)
                        {
                            itemsForRemovingFromMenu++;
                            // Taking stock from the fetched menu stops two cart items from both
                            // using the last unit; null stock stays null.
                            product.StockAmount -= 1;
                            break;
                        }
                    }
                }

                // The counter rises at most once per item, so this holds only when every checked
                // item matched.
                return new ServiceResult<bool>(itemsForRemovingFromMenu >= cartItemsWithoutFreeProducts.Count());
            }

            return new ServiceResult<bool>(true);
        }
    }
}
