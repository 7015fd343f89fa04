/*
 * Extension methods that find a product's parent page, assign favourite records to menu flows,
 * compare a flow's selected products against a favourite, and map flows to online-order activation
 * DTOs. Favourite assignment materialises the favourites once, then either clears every flow's
 * FavoriteMenuFlow or hands the list to TrySetFavoriteMenuFlow for each flow. Activation mapping
 * is lazy and per flow, flattening the selected products of every page into items through the
 * product extensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Extensions
{
    public static partial class NorratecMenuFlowExtensions
    {
        public static NorratecMenuFlowPageModel GetProductParentPage(this NorratecMenuFlow menuFlow, NorratecMenuFlowProduct product)
        {
            // First throws InvalidOperationException when no page has the product's ParentPageId;
            // if several pages share that id, the first in Pages order is returned.
            return menuFlow.Pages.First(page => page.PageId == product.ParentPageId);
        }

        public static void TrySetFavouriteMenuFlows(this IEnumerable<NorratecMenuFlow> menuFlows,
            IEnumerable<NorratecFavoriteMenuFlow> favouriteMenuFlows)
        {
            // Materialised once so that the emptiness check and every per-flow call reuse one list
            // instead of re-enumerating the source.
            var norratecFavoriteMenuFlows = favouriteMenuFlows.ToList();
            if (!norratecFavoriteMenuFlows.Any())
            {
                // An empty favourite list resets every flow to null rather than leaving an earlier
                // favourite in place.
                foreach (var menuFlow in menuFlows)
                {
                    menuFlow.FavoriteMenuFlow = null;
                }

                return;
            }

            foreach (var norratecMenuFlow in menuFlows)
            {
                norratecMenuFlow.TrySetFavoriteMenuFlow(norratecFavoriteMenuFlows);
            }
        }

        private static bool IsSameAsFavorite(this NorratecMenuFlow menuFlow, NorratecFavoriteMenuFlow favMenuFlow)
        {
            // The sorted PLUs of all selected products across pages must equal the sorted
            // favourite PLUs, duplicates counted; for example, selected [B, A, A] against
            // favourite [A, B] fails here on length, and the result is false.
            if (
                (from p in menuFlow.Pages
                    from norratecMenuFlowProduct in p.SelectedProducts
                    select norratecMenuFlowProduct.Plu).OrderBy(plu => plu).SequenceEqual(
                    (from favouriteMenuFlowProduct in favMenuFlow.FavoriteMenuFlowProducts
                    select favouriteMenuFlowProduct.Plu).OrderBy(plu => plu)))
            {
                // Once the PLU sets match, every selected product needs a favourite with the same
                // PLU; if it is customisable and has ingredients, at least one such favourite,
                // wrapped as NorratecFavoriteProduct, must also match its ingredients, otherwise
                // the PLU match alone is enough.
                return (from selectedMenuFlowProduct in menuFlow.Pages.SelectMany(page => page.SelectedProducts)
                    let favProducts = (from favProduct in favMenuFlow.FavoriteMenuFlowProducts
                        where favProduct.Plu == selectedMenuFlowProduct.Plu
                        select favProduct).ToList()
                    select new {selectedMenuFlowProduct, favProducts}).All(tuple => tuple.favProducts.Any() &&
                                                                                    (!tuple.selectedMenuFlowProduct
                                                                                        .CanCustomize ||
                                                                                     tuple.selectedMenuFlowProduct
                                                                                         .ProductWithIngredients ==
                                                                                     null ||
                                                                                     tuple.favProducts.Any(favProduct =>
                                                                                         tuple
                                                                                             .selectedMenuFlowProduct
                                                                                             .ProductWithIngredients
                                                                                             .IsSameAsFavorite(
                                                                                                 new
                                                                                                     NorratecFavoriteProduct
                                                                                                         (favProduct)))));
            }

            return false;
        }

        public static IEnumerable<OnlineOrderMenuFlowActivation> ToMenuFlowActivations(
            this IEnumerable<NorratecMenuFlow> menuFlows)
        {
            // Deferred: nothing is mapped until the result is enumerated.
            return menuFlows.Select(menuFlow => menuFlow.ToMenuFlowActivation());
        }

        private static OnlineOrderMenuFlowActivation ToMenuFlowActivation(this NorratecMenuFlow menuFlow)
        {
            // Value is unit price times quantity, for example 4.50 × 2 = 9.00; MenuFlowItems is a
            // lazy sequence over all pages' selected products, in page order.
            return new OnlineOrderMenuFlowActivation()
            {
                DisplayName = menuFlow.Name,
                DisplayDescription = menuFlow.Description,
                MenuFlowId = menuFlow.Id,
                Quantity = menuFlow.Quantity,
                UnitPrice = menuFlow.Price,
                Value = menuFlow.Price * menuFlow.Quantity,
                MenuFlowItems = menuFlow.Pages
                    .SelectMany(page => page.SelectedProducts)
                    .ToOnlineOrderMenuFlowItems(),
                SpecialInstructions = menuFlow.SpecialInstructions,
                BrandId = menuFlow.BrandId
            };
        }
    }
}
