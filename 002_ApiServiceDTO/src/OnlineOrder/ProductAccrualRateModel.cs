/*
 * A product's points accrual rate, keyed by product id and Plu.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class ProductAccrualRateModel
    {
        public long ProductId { get; set; }

        public long Plu { get; set; }

        public decimal AccrualRate { get; set; }
    }
}
