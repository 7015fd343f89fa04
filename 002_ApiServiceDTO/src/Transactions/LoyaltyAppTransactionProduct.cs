/*
 * One product line in a loyalty-app transaction: ids, display text, description, a float quantity,
 * net, gross and tax totals, and a discount value.
 */
namespace ApiService.DTO.Transactions
{
    public class LoyaltyAppTransactionProduct
    {
        public long ProductID { get; set; }
        public long PLU { get; set; }
        public string POSDisplay { get; set; }
        public string ProductDescription { get; set; }
        public float Quantity { get; set; }
        public decimal Total { get; set; }
        public decimal TotalGross { get; set; }
        public decimal TotalTax { get; set; }
        public decimal DiscountValue { get; set; }
    }
}
