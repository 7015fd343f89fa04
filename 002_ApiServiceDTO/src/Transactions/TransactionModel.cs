/*
 * Full view of a transaction: receipt, terminal, venue and location, date, clerk, totals and sale
 * type, and its item lines. It also holds an editable flag, member and card numbers, barcode,
 * points, bump time, external clerk id and an optional order type.
 */
using ApiService.DTO.Enums;
using System;
using System.Collections.Generic;

namespace ApiService.DTO.Transactions
{
    public class TransactionModel
    {
        public long TransactionId { get; set; }
        public int ReceiptNo { get; set; }
        public string TerminalName { get; set; }
        public long TerminalNo { get; set; }
        public string VenueName { get; set; }

        public string Location { get; set; }
        public int LocationNo { get; set; }

        public DateTime Date { get; set; }
        public string Clerk { get; set; }
        public long ClerkId { get; set; }
        public decimal Total { get; set; }
        public SaleType SaleType { get; set; }

        public decimal TotalGross { get; set; }
        public decimal TaxTotal { get; set; }

        public IEnumerable<TransactionItem> TransactionItems { get; set; }

        public bool IsEditable { get; set; }

        public long MemberId { get; set; }
        public long MemberCardNumber { get; set; }

        public string Barcode { get; set; }
        public float Points { get; set; }

        public float BumpedTimeInSeconds { get; set; }

        public string ExternalClerkId { get; set; }

        /// <summary>
        /// Only OrderTypeID is nullable; the other numeric ids read as 0 when unset.
        /// </summary>
        public int? OrderTypeID { get; set; }
    }
}
