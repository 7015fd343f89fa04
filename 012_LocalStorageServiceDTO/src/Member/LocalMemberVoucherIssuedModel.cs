using CacheService.Abstraction;
using ApiService.DTO.Member;
using LiteDB;
using System;

namespace LocalStorageService.DTO.Member
{
    /// <summary>
    /// indicates if member voucher is issued
    /// </summary>
    public class LocalMemberVoucherIssuedModel : MemberVoucherIssuedModel, ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int      LocalStorageId  { get; set; }

        /// <summary>
        /// Last time the product was cached
        /// </summary>
        public DateTime TimeStamp       { get; set; }

        #region constructors
        /// <summary>
        /// indicates if member voucher is issued
        /// </summary>
        public LocalMemberVoucherIssuedModel()
        { }

        /// <summary>
        /// indicates if member voucher is issued
        /// </summary>
        /// <param name="model">member voucher issuance</param>
        public LocalMemberVoucherIssuedModel(MemberVoucherIssuedModel model)
        {
            // All issuance and redemption fields are copied as they are, including RedeemedDate
            // and the redeemed transaction data. A voucher that has not been redeemed keeps
            // whatever values the server sent for those fields. The local key and cache time are
            // not set here.
            ExpiryDate              = model.ExpiryDate;
            IsRedeemed              = model.IsRedeemed;
            IssuedDate              = model.IssuedDate;
            MemberCardNumber        = model.MemberCardNumber;
            MemberId                = model.MemberId;
            RedeemedDate            = model.RedeemedDate;
            RedeemedTransactionId   = model.RedeemedTransactionId;
            RedeemedTransactionTotal = model.RedeemedTransactionTotal;
            TerminalNo              = model.TerminalNo;
            TransactionId           = model.TransactionId;
            VoucherCode             = model.VoucherCode;
            VoucherId               = model.VoucherId;
        }
        #endregion
    }
}
