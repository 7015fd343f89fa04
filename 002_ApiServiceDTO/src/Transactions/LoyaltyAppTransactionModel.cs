/*
 * Presents a transaction to the loyalty app: location details, totals, date, barcode, and order
 * and receipt numbers. It then lists the transaction's products and its menu flows, and each menu
 * flow also carries its own product list.
 */
using System;using System.Collections.Generic;

namespace ApiService.DTO.Transactions
{
    public class LoyaltyAppTransactionModel
    {
        public long TransactionId { get; set; }

        public int LocationNo { get; set; }
        public string LocationFriendlyName { get; set; }
        public string LocationDescription { get; set; }
        public string LocationNotes { get; set; }
        public string LocationStreetAddress { get; set; }
        public string LocationSuburb { get; set; }
        public string LocationState { get; set; }
        public string LocationPostCode { get; set; }

        public decimal Total { get; set; }
        public decimal TotalGross { get; set; }
        public decimal TaxTotal { get; set; }
        public DateTime Date { get; set; }
        public string Barcode { get; set; }
        /// <summary>
        /// The order number is a nullable double, so it may be absent, unlike ReceiptNumber.
        /// </summary>
        public double? OrderNumber { get; set; }
        public int ReceiptNumber { get; set; }

        public IEnumerable<LoyaltyAppTransactionProduct> TransactionProducts { get; set; }
        public IEnumerable<LoyaltyAppTransactionMenuFlow> TransactionMenuFlows { get; set; }
    }
}
