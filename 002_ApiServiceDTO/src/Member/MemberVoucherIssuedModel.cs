/*
 * A voucher issued to a member in a transaction on a terminal; RedeemedDate, RedeemedTransactionId
 * and RedeemedTransactionTotal are nullable and go with IsRedeemed, and ExpiryDate is nullable
 * too.
 */
using System;

namespace ApiService.DTO.Member
{
    public class MemberVoucherIssuedModel
    {
        public DateTime? ExpiryDate { get; set; }

        public bool IsRedeemed { get; set; }

        public DateTime IssuedDate { get; set; }

        public long MemberCardNumber { get; set; }

        public long MemberId { get; set; }

        public DateTime? RedeemedDate { get; set; }

        public long? RedeemedTransactionId { get; set; }

        public decimal? RedeemedTransactionTotal { get; set; }

        public int TerminalNo { get; set; }

        public long TransactionId { get; set; }

        public string VoucherCode { get; set; }

        public int VoucherId { get; set; }
    }
}
