/*
 * Models a member's saved favorite product: its id, PLU, ingredient additions, swaps,
 * modifications and removals, and its availability state. Three constructors build it from the API
 * member-favorite model, from a menu-flow favorite product, or from its cached form. Each maps the
 * source's ingredient records into NorratecFavoriteProductModification and
 * NorratecFavoriteProductSwap values. Additions, modifications and removals share one modification
 * class and are told apart by its Type, while swaps use their own class holding both PLUs.
 */
using System.Collections.Generic;
using System.Linq;

using ApiService.DTO.Enums;
using ApiService.DTO.FavoriteCombos;
using ApiService.DTO.FavoriteOrders;

using BusinessLogic.Core.Cache;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.MenuFlow;

using NORRATEC.Extensions.Collections;

namespace BusinessLogic.Core.Models.Product
{
    public class NorratecFavoriteProduct
    {
        public long FavoriteProductId { get; }
        public long Plu { get; }
        
        public IReadOnlyList<NorratecFavoriteProductModification> Additions { get; }
        public IReadOnlyList<NorratecFavoriteProductSwap> Swaps { get; }
        public IReadOnlyList<NorratecFavoriteProductModification> Modifications { get; }
        public IReadOnlyList<NorratecFavoriteProductModification> Removals { get; }

        public ProductExclusionState AvailabilityState { get; }

        /// <summary>
        /// Each ingredient list is projected through the matching
        /// NorratecFavoriteProductModification or NorratecFavoriteProductSwap constructor, which
        /// sets the change type and keeps the quantity where the source has one.
        /// </summary>
        public NorratecFavoriteProduct(MemberFavouriteItemModel memberFavouriteItem)
        {
            // Core details
            FavoriteProductId = memberFavouriteItem.Id;
            Plu = memberFavouriteItem.Plu;

            // Ingredient customisations
            Additions = memberFavouriteItem.MemberFavouriteItemAdditions.Select(addition => new NorratecFavoriteProductModification(addition)).ToReadOnlyList();
            Swaps = memberFavouriteItem.MemberFavouriteItemSwaps.Select(swap => new NorratecFavoriteProductSwap(swap)).ToReadOnlyList();
            Modifications = memberFavouriteItem.MemberFavouriteItemModifications.Select(modification => new NorratecFavoriteProductModification(modification)).ToReadOnlyList();
            Removals = memberFavouriteItem.MemberFavouriteItemRemovals.Select(removal => new NorratecFavoriteProductModification(removal)).ToReadOnlyList();

            AvailabilityState = memberFavouriteItem.State;
        }

        /// <summary>
        /// The menu-flow product already holds converted lists, so they are assigned as returned.
        /// FavoriteProductId stays 0 and AvailabilityState keeps its default value, because this
        /// source supplies neither.
        /// </summary>
        public NorratecFavoriteProduct(NorratecFavoriteMenuFlowProduct favoriteMenuFlowProduct)
        {
            Plu = favoriteMenuFlowProduct.Plu;
            Additions = favoriteMenuFlowProduct.Additions;
            Swaps = favoriteMenuFlowProduct.Swaps;
            Modifications = favoriteMenuFlowProduct.Modifications;
            Removals = favoriteMenuFlowProduct.Removals;
        }

        /// <summary>
        /// Rebuilds the lists from cached records through the raw-value constructors. Removals are
        /// given no quantity, so their Quantity is null, as on the API path.
        /// </summary>
        public NorratecFavoriteProduct(CacheableNorratecFavoriteProduct favoriteProduct)
        {
            FavoriteProductId = favoriteProduct.FavoriteProductId;
            Plu = favoriteProduct.Plu;

            Additions = favoriteProduct.Additions.Select(addition => new NorratecFavoriteProductModification(addition.Plu, NorratecFavoriteProductModificationType.Addition, addition.Quantity)).ToReadOnlyList();
            Swaps = favoriteProduct.Swaps.Select(swap => new NorratecFavoriteProductSwap(swap.NewPlu, swap.OldPlu)).ToReadOnlyList();
            Modifications = favoriteProduct.Modifications.Select(modification => new NorratecFavoriteProductModification(modification.Plu, NorratecFavoriteProductModificationType.Modification, modification.Quantity)).ToReadOnlyList();
            Removals = favoriteProduct.Removals.Select(removal => new NorratecFavoriteProductModification(removal.Plu, NorratecFavoriteProductModificationType.Removal)).ToReadOnlyList();

            AvailabilityState = favoriteProduct.AvailabilityState;
        }
    }
}
