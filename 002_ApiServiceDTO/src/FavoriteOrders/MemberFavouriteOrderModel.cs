/*
 * Single items and combos sit in separate lists; OnlineOrderId is nullable, so a favourite need
 * not point back to a placed online order.
 */
using System.Collections.Generic;
using ApiService.DTO.FavoriteCombos;

namespace ApiService.DTO.FavoriteOrders
{
    /// <summary>
    /// A saved order: its products and combos.
    /// </summary>
    public class MemberFavouriteOrderModel
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public long? OnlineOrderId { get; set; }

        public IEnumerable<MemberFavouriteItemModel> Items { get; set; }

        public IEnumerable<MemberFavouriteComboModel> Combos { get; set; }
    }
}
