/*
 * Records an ingredient swap on a favorite product: the PLU put in and the PLU it replaces, taken
 * from raw values or from the API swap model.
 */
using ApiService.DTO.FavoriteOrders;

namespace BusinessLogic.Core.Models.Product
{
    public class NorratecFavoriteProductSwap
    {
        public long NewPlu { get; }
        public long OldPlu { get; }

        /// <summary>
        /// The new PLU is the first argument.
        /// </summary>
        public NorratecFavoriteProductSwap(long newPlu, long oldPlu)
        {
            NewPlu = newPlu;
            OldPlu = oldPlu;
        }

        public NorratecFavoriteProductSwap(MemberFavouriteItemSwapModel swap)
        {
            NewPlu = swap.NewPlu;
            OldPlu = swap.OldPlu;
        }
    }
}
