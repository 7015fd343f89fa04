/*
 * Defines cache records for a favourite product and its per-ingredient changes. The product record
 * copies its id, Plu and availability state from the business model and maps each of its four
 * change lists into cacheable entries, putting empty lists in place of null ones. The modification
 * entry holds one Plu, quantity and type and serves additions, modifications and removals alike,
 * while the swap entry records a change from one Plu to another. The menu-flow favourite record
 * also builds both entry types, which is why they offer constructors taking raw values or API
 * models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.Enums;
using ApiService.DTO.FavoriteOrders;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Product;
using CacheService.Abstraction;
using NORRATEC.Extensions.Collections;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecFavoriteProduct : CacheableItem
    {
        public long FavoriteProductId { get; set; }

        public long Plu { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Additions { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductSwap> Swaps { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Modifications { get; set; }

        public IReadOnlyList<CacheableNorratecFavoriteProductModification> Removals { get; set; }

        public ProductExclusionState AvailabilityState { get; set; }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteProduct()
        { }

        public CacheableNorratecFavoriteProduct(NorratecFavoriteProduct favoriteProduct)
        {
            FavoriteProductId = favoriteProduct.FavoriteProductId;
            Plu = favoriteProduct.Plu;

            // Unlike the menu-flow mapping, these entries copy Type from the source modification,
            // so the list an entry sits in does not force its Type.
            Additions = favoriteProduct.Additions?.Select(addition => new CacheableNorratecFavoriteProductModification(addition))
                                       .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            Swaps = favoriteProduct.Swaps?.Select(swap => new CacheableNorratecFavoriteProductSwap(swap))
                                   .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductSwap>().ToReadOnlyList();

            Modifications = favoriteProduct.Modifications?.Select(modification => new CacheableNorratecFavoriteProductModification(modification))
                                           .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            // Removals keep the source Quantity here, whereas the menu-flow mapping always writes
            // 1.
            Removals = favoriteProduct.Removals?.Select(removal => new CacheableNorratecFavoriteProductModification(removal))
                                      .ToReadOnlyList() ?? Enumerable.Empty<CacheableNorratecFavoriteProductModification>().ToReadOnlyList();

            AvailabilityState = favoriteProduct.AvailabilityState;
        }
    }

    public class CacheableNorratecFavoriteProductModification : CacheableItem
    {
        public long Plu { get; set; }

        /// <summary>
        /// Nullable, so an entry can hold no quantity at all. Entries built from a source model
        /// copy whatever that model carries.
        /// </summary>
        public int? Quantity { get; set; }

        /// <summary>
        /// This is the only field that tells additions, modifications and removals apart, since all
        /// three share this type.
        /// </summary>
        public NorratecFavoriteProductModificationType Type { get; set; }

        public CacheableNorratecFavoriteProductModification(NorratecFavoriteProductModification productModification)
        {
            Plu = productModification.Plu;
            Quantity = productModification.Quantity;
            Type = productModification.Type;
        }

        /// <summary>
        /// The raw-value constructor used by the menu-flow mapping, where the caller picks the Type
        /// that matches the list being filled.
        /// </summary>
        public CacheableNorratecFavoriteProductModification(long plu, int? quantity, NorratecFavoriteProductModificationType type)
        {
            Plu = plu;
            Quantity = quantity;
            Type = type;
        }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteProductModification()
        { }
    }

    public class CacheableNorratecFavoriteProductSwap : CacheableItem
    {
        public long OldPlu { get; set; }

        public long NewPlu { get; set; }

        public CacheableNorratecFavoriteProductSwap(NorratecFavoriteProductSwap productSwap)
        {
            OldPlu = productSwap.OldPlu;
            NewPlu = productSwap.NewPlu;
        }

        /// <summary>
        /// For LiteDB serialization purposes only
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteProductSwap()
        { }

        /// <summary>
        /// Maps the API swap model in the same way as the business swap, so swaps cached from
        /// either origin hold identical fields.
        /// </summary>
        public CacheableNorratecFavoriteProductSwap(MemberFavouriteItemSwapModel productSwap)
        {
            OldPlu = productSwap.OldPlu;
            NewPlu = productSwap.NewPlu;
        }
    }
}
