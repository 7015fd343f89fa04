/*
 * One product inside a saved favourite combo, placed by MenuFlowPageId and given by Plu with an
 * int quantity; its customizations reuse the addition, modification, removal and swap models of
 * favourite items.
 */
using System.Collections.Generic;
using ApiService.DTO.FavoriteOrders;

namespace ApiService.DTO.FavoriteCombos
{
    public class MemberFavouriteComboItemModel
    {
        public int MenuFlowPageId { get; set; }

        public long Plu { get; set; }

        public int Qty { get; set; }

        public IEnumerable<MemberFavouriteItemAdditionModel> MemberFavouriteComboItemAdditions { get; set; }

        public IEnumerable<MemberFavouriteItemModificationModel> MemberFavouriteComboItemModifications { get; set; }

        public IEnumerable<MemberFavouriteItemRemovalModel> MemberFavouriteComboItemRemovals { get; set; }

        public IEnumerable<MemberFavouriteItemSwapModel> MemberFavouriteComboItemSwaps { get; set; }
    }
}
