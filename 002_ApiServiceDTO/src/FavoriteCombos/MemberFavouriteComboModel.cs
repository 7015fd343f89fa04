/*
 * A saved favourite combo: its menu flow id and its item list.
 */
using System.Collections.Generic;

namespace ApiService.DTO.FavoriteCombos
{
    public class MemberFavouriteComboModel
    {
        public long Id { get; set; }

        public long MenuFlowId { get; set; }

        public IEnumerable<MemberFavouriteComboItemModel> MemberFavouriteComboItems { get; set; }
    }
}
