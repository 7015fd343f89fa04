/*
 * Describes one menu flow within a loyalty-app transaction, with customer-facing text, net, gross
 * and tax totals, a discount value, and the products it contains.
 */
namespace ApiService.DTO.Transactions
{
    public class LoyaltyAppTransactionMenuFlow
    {
        public int MenuFlowId { get; set; }

        public string CustomerFriendlyName { get; set; }
        public string MenuFlowDescription { get; set; }
        public string Notes { get; set; }
        
        public decimal Total { get; set; }
        public decimal TotalGross { get; set; }
        public decimal TotalTax { get; set; }
        
        public decimal DiscountValue { get; set; }
        public System.Collections.Generic.IEnumerable<LoyaltyAppTransactionProduct> MenuFlowProducts { get; set; }
    }
}
