/*
 * An ingredient removal, given only by the ingredient's Plu.
 */
namespace ApiService.DTO.FavoriteOrders
{
    public class MemberFavouriteItemRemovalModel
    {
        public long IngredientPlu { get; set; }
    }
}
