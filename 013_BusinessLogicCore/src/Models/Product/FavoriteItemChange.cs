/*
 * Holds one change to a favorite item as one of three API models: a removal, a swap or a
 * modification. Instances come only from Empty or from the implicit conversions from those models,
 * so each has at most one property set and callers tell the kind of change by which one is
 * non-null.
 */
using ApiService.DTO.FavoriteOrders;

namespace BusinessLogic.Core.Models.Product
{
    public class FavoriteItemChange
    {
        /// <summary>
        /// Shared instance with all three properties null, standing for no change.
        /// </summary>
        public static FavoriteItemChange Empty { get; } = new FavoriteItemChange(null, null, null);
        public static implicit operator FavoriteItemChange(MemberFavouriteItemRemovalModel removal) => new FavoriteItemChange(removal, null, null);
        public static implicit operator FavoriteItemChange(MemberFavouriteItemSwapModel swap) => new FavoriteItemChange(null, swap, null);
        public static implicit operator FavoriteItemChange(MemberFavouriteItemModificationModel modification) => new FavoriteItemChange(null, null, modification);

        public MemberFavouriteItemRemovalModel Removal { get; }
        public MemberFavouriteItemSwapModel Swap { get; }
        public MemberFavouriteItemModificationModel Modification { get; }

        private FavoriteItemChange(MemberFavouriteItemRemovalModel removal, MemberFavouriteItemSwapModel swap, MemberFavouriteItemModificationModel modification)
        {
            Removal = removal;
            Swap = swap;
            Modification = modification;
        }
    }
}
