/*
 * An ingredient removed from an order item, by Plu and name.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemIngredientRemoval
    {
        public long IngredientPlu { get; set; }

        public string IngredientName { get; set; }
    }
}
