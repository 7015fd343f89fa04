/*
 * A saved favourite product given by Plu, with the same four customization lists that combo items
 * carry; unlike a combo item it has its own Id and a ProductExclusionState instead of a quantity
 * and page.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;
using ApiService.DTO.FavoriteOrders;

namespace ApiService.DTO.FavoriteCombos
{
    public class MemberFavouriteItemModel
    {
        public long Id { get; set; }

        public long Plu { get; set; }

        public ProductExclusionState State { get; set; }

        public IEnumerable<MemberFavouriteItemAdditionModel> MemberFavouriteItemAdditions { get; set; }

        public IEnumerable<MemberFavouriteItemModificationModel> MemberFavouriteItemModifications { get; set; }

        public IEnumerable<MemberFavouriteItemRemovalModel> MemberFavouriteItemRemovals { get; set; }

        public IEnumerable<MemberFavouriteItemSwapModel> MemberFavouriteItemSwaps { get; set; }
    }
}
