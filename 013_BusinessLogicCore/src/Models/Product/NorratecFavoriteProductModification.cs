/*
 * Describes one ingredient change on a favorite product as a PLU, a change type and an optional
 * quantity. One constructor takes raw values and is used when restoring from cache; the others map
 * each API ingredient model to its matching change type.
 */
using ApiService.DTO.FavoriteOrders;
using BusinessLogic.Core.Enums;

namespace BusinessLogic.Core.Models.Product
{
    public class NorratecFavoriteProductModification
    {
        public long Plu { get; }
        public int? Quantity { get; }
        public NorratecFavoriteProductModificationType Type { get; }

        /// <summary>
        /// Quantity defaults to null, which is how removals are built from cached data.
        /// </summary>
        public NorratecFavoriteProductModification(long plu, NorratecFavoriteProductModificationType type, int? quantity = null)
        {
            Plu = plu;
            Type = type;
            Quantity = quantity;
        }

        public NorratecFavoriteProductModification(MemberFavouriteItemAdditionModel addition)
        {
            Plu = addition.IngredientPlu;
            Type = NorratecFavoriteProductModificationType.Addition;
            Quantity = (int)addition.Qty;
        }

        public NorratecFavoriteProductModification(MemberFavouriteItemModificationModel modification)
        {
            Plu = modification.IngredientPlu;
            Type = NorratecFavoriteProductModificationType.Modification;
            Quantity = (int)modification.Qty;
        }

        /// <summary>
        /// Removals carry no quantity, so Quantity stays null.
        /// </summary>
        public NorratecFavoriteProductModification(MemberFavouriteItemRemovalModel removal)
        {
            Plu = removal.IngredientPlu;
            Type = NorratecFavoriteProductModificationType.Removal;
        }
    }
}
