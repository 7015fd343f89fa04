/*
 * Builds a cache record for one item of a favourite menu-flow combo: it copies the page id, Plu
 * and quantity and turns the item's addition, swap, modification and removal lists into cacheable
 * entries. Two constructors do the same mapping from two source shapes, an API combo item model
 * and a business-layer menu-flow product, so the cached record looks alike whichever side it came
 * from. Additions, modifications and removals all use one entry type, told apart by
 * NorratecFavoriteProductModificationType, while swaps use their own old/new Plu type. The
 * parameterless constructor leaves every list null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.MenuFlow;
using CacheService.Abstraction;
using NORRATEC.Extensions.Collections;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecFavoriteMenuFlowProduct : CacheableItem
    {
        public int MenuFlowPageId { get; set; }

        public long Plu { get; set; }

        public int Quantity { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Additions { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductSwap> Swaps { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Modifications { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Removals { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteMenuFlowProduct()
        { }

        /// <summary>
        /// Maps an API combo item. For each list, the ?. and ?? pair turns a null source collection
        /// into an empty list rather than a null property.
        /// </summary>
        public CacheableNorratecFavoriteMenuFlowProduct(MemberFavouriteComboItemModel memberFavouriteComboItemModel)
        {
            MenuFlowPageId = memberFavouriteComboItemModel.MenuFlowPageId;
            Plu = memberFavouriteComboItemModel.Plu;
            Quantity = memberFavouriteComboItemModel.Qty;

            // Qty goes through an explicit int cast before it is stored in the nullable Quantity
            // of the entry.
            Additions = memberFavouriteComboItemModel.MemberFavouriteComboItemAdditions?.Select(additionModel => new CacheableNorratecFavoriteProductModification(additionModel.IngredientPlu, (int)additionModel.Qty, NorratecFavoriteProductModificationType.Addition))
                                                       .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // Swaps are built through the API-model constructor of
            // CacheableNorratecFavoriteProductSwap.
            Swaps = memberFavouriteComboItemModel.MemberFavouriteComboItemSwaps?.Select(swap => new CacheableNorratecFavoriteProductSwap(swap))
                                                      .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductSwap>().ToReadOnlyList();

            Modifications = memberFavouriteComboItemModel.MemberFavouriteComboItemModifications?.Select(modificationModel => new CacheableNorratecFavoriteProductModification(modificationModel.IngredientPlu, (int)modificationModel.Qty, NorratecFavoriteProductModificationType.Modification))
                                                               .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // Removals ignore any source quantity and always store 1. If the source lists the same
            // ingredient twice, this still gives two separate entries, each with Quantity 1.
            Removals = memberFavouriteComboItemModel.MemberFavouriteComboItemRemovals?.Select(removalModel => new CacheableNorratecFavoriteProductModification(removalModel.IngredientPlu, 1, NorratecFavoriteProductModificationType.Removal))
                                                         .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();
        }

        /// <summary>
        /// Maps a business-layer menu-flow product. The null handling matches the other
        /// constructor, and the Quantity of additions and modifications is passed through without a
        /// cast.
        /// </summary>
        public CacheableNorratecFavoriteMenuFlowProduct(NorratecFavoriteMenuFlowProduct product)
        {
            MenuFlowPageId = product.MenuFlowPageId;
            Plu = product.Plu;
            Quantity = product.Quantity;

            Additions = product.Additions?.Select(additionModel => new CacheableNorratecFavoriteProductModification(additionModel.Plu, additionModel.Quantity, NorratecFavoriteProductModificationType.Addition))
                               .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // Swaps use the business-model constructor here, so both origins yield the same
            // OldPlu/NewPlu pair.
            Swaps = product.Swaps?.Select(swap => new CacheableNorratecFavoriteProductSwap(swap))
                           .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductSwap>().ToReadOnlyList();

            Modifications = product.Modifications?.Select(modificationModel => new CacheableNorratecFavoriteProductModification(modificationModel.Plu, modificationModel.Quantity, NorratecFavoriteProductModificationType.Modification))
                                   .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // As in the API mapping, every removal entry gets Quantity 1 whatever the source
            // holds.
            Removals = product.Removals?.Select(removalModel => new CacheableNorratecFavoriteProductModification(removalModel.Plu, 1, NorratecFavoriteProductModificationType.Removal))
                              .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();
        }
    }
}
