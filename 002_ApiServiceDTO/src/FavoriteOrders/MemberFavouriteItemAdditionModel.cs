/*
 * An ingredient addition by Plu with a decimal quantity.
 */
namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteItemAdditionModel
    {
        public long IngredientPlu { get; set; }

        public decimal Qty { get; set; }
    }
}
