/*
 * Builds a cache entry for a favourite menu flow from either a domain model or an API combo model.
 * Each child item becomes a cacheable product, and the flow's two ids are copied alongside.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Models.MenuFlow;
using CacheService.Abstraction;
using NORRATEC.Extensions.Collections;

namespace BusinessLogic.Core.Cache
{
    public class CacheableNorratecFavoriteMenuFlow : CacheableItem
    {
        public long                               FavoriteMenuFlowId       { get; set; }
        public long                               MenuFlowId               { get; set; }
        public IReadOnlyList<CacheableNorratecFavoriteMenuFlowProduct> FavouriteMenuFlowProducts { get; set; }

        public CacheableNorratecFavoriteMenuFlow(NorratecFavoriteMenuFlow menuFlow) 
        {
            // Each source product becomes exactly one cacheable product, so an empty source gives
            // an empty list.
            FavouriteMenuFlowProducts = menuFlow.FavoriteMenuFlowProducts
                                                .Select(product => new CacheableNorratecFavoriteMenuFlowProduct(product))
                                                .ToReadOnlyList();

            FavoriteMenuFlowId = menuFlow.FavoriteMenuFlowId;
            MenuFlowId         = menuFlow.MenuFlowId;
        }

        public CacheableNorratecFavoriteMenuFlow(MemberFavouriteComboModel comboModel)
        {
            FavouriteMenuFlowProducts = comboModel.MemberFavouriteComboItems
                                                   .Select(comboItemModel => new CacheableNorratecFavoriteMenuFlowProduct(comboItemModel))
                                                   .ToReadOnlyList();

            // The combo's Id fills FavoriteMenuFlowId, so both constructors produce entries of the
            // same shape.
            FavoriteMenuFlowId = comboModel.Id;
            MenuFlowId         = comboModel.MenuFlowId;
        }

        /// <summary>
        /// The Obsolete attribute makes the compiler warn about any direct call. Instances built
        /// this way start with a null product list until the serializer fills it.
        /// </summary>
        [System.Obsolete("For LiteDB serialization purposes only")]
        public CacheableNorratecFavoriteMenuFlow() { }
    }
}
