/*
 * Records a discount-dollars value tied to one online order item and the amount applied.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class DiscountDollarsModel
    {
        public int Id { get; set; }

        public long OnlineOrderItemId { get; set; }

        public decimal Value { get; set; }

        public decimal AmountApplied { get; set; }
    }
}
