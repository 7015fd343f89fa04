/*
 * One line of a transaction with item, product and PLU ids, quantity, totals, discount, cost, and
 * its menu flow id and optional activation index.
 */
namespace ApiService.DTO.Transactions
{
    public class TransactionItem
    {
        public long ItemID { get; set; }

        public long ProductID { get; set; }

        public long PLU { get; set; }

        public float Quantity { get; set; }

        public decimal Total { get; set; }

        public decimal TotalGross { get; set; }

        public decimal TotalTax { get; set; }

        public decimal DiscountValue { get; set; }

        public short MenuFlowID { get; set; }

        public decimal Cost { get; set; }

        public short? MenuFlowActivationIndex { get; set; }
    }
}
