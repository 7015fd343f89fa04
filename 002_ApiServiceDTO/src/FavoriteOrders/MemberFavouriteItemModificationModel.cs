/*
 * An ingredient modification by Plu with a decimal quantity.
 */
namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteItemModificationModel
    {
        public long IngredientPlu { get; set; }

        public decimal Qty { get; set; }
    }
}
