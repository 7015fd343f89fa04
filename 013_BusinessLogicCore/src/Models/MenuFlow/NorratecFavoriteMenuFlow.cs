/*
 * Builds a favourite combo with its id, the menu flow it belongs to and its product list. It can
 * be built from a member favourite combo DTO or from its cached form. Each item is turned into a
 * NorratecFavoriteMenuFlowProduct by the constructor that matches its source.
 */
using ApiService.DTO.FavoriteCombos;
using BusinessLogic.Core.Cache;
using NORRATEC.Extensions.Collections;
using System.Collections.Generic;
using System.Linq;

namespace BusinessLogic.Core.Models.MenuFlow
{
    public class NorratecFavoriteMenuFlow
    {
        public long FavoriteMenuFlowId { get; }
        public long MenuFlowId { get; }
        public IReadOnlyList<NorratecFavoriteMenuFlowProduct> FavoriteMenuFlowProducts { get; }

        public NorratecFavoriteMenuFlow(MemberFavouriteComboModel comboModel)
        {
            // A null item collection becomes an empty list, so FavoriteMenuFlowProducts is not
            // null after this constructor runs.
            FavoriteMenuFlowProducts = comboModel
                .MemberFavouriteComboItems?
                .Select(comboItemModel => new NorratecFavoriteMenuFlowProduct(comboItemModel))
                .ToReadOnlyList()
                    ?? new List<NorratecFavoriteMenuFlowProduct>().ToReadOnlyList();
            FavoriteMenuFlowId = comboModel.Id;
            MenuFlowId = comboModel.MenuFlowId;
        }

        public NorratecFavoriteMenuFlow(CacheableNorratecFavoriteMenuFlow menuFlow)
        {
            FavoriteMenuFlowProducts = menuFlow.FavouriteMenuFlowProducts
                .Select(product => new NorratecFavoriteMenuFlowProduct(product))
                .ToReadOnlyList();
            FavoriteMenuFlowId = menuFlow.FavoriteMenuFlowId;
            MenuFlowId = menuFlow.MenuFlowId;
        }
    }
}
