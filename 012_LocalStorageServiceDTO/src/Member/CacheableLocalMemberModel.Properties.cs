/*
 * Three partial classes hold the cached fields of a member, a member tier and an issued member
 * voucher as plain settable properties, with no validation and no defaults beyond the language's
 * own. Nothing here links the classes: a member's TierId and a voucher's MemberId are plain values
 * that whoever reads them must match up.
 */
using System;
using ApiService.DTO.Enums;

namespace LocalStorageService.DTO.Member
{
    /// <summary>
    /// The MemberModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalMemberModel
    {
        public string ABN { get; set; }

        /// <summary>
        /// Decimal money and points fields default to 0 when unset, so an uncached balance reads
        /// the same as a zero balance.
        /// </summary>
        public decimal AccountBalance { get; set; }

        public decimal AccountLimit { get; set; }

        public string BankAccountName { get; set; }

        public string BankAccountNumber { get; set; }

        public string BankName { get; set; }

        public DateTime? Birthday { get; set; }

        public string City { get; set; }

        public long? ClerkId { get; set; }

        public string CompanyName { get; set; }

        /// <summary>
        /// Non-nullable, so an unset creation date reads as DateTime.MinValue, unlike the nullable
        /// Birthday and LastChangedDate.
        /// </summary>
        public DateTime CreatedDate { get; set; }

        public string EmailAddress { get; set; }

        public string EventOrgCode { get; set; }

        public string EventSystemCardNumber { get; set; }

        public bool HasAccount { get; set; }

        public string HomePhone { get; set; }

        public int? HomeVenueNo { get; set; }

        public bool IsActive { get; set; }

        public bool IsFinancial { get; set; }

        public bool IsOnlineRegistered { get; set; }

        public DateTime? LastChangedDate { get; set; }

        /// <summary>
        /// The card number is a separate long from MemberId; vouchers carry both, so either can
        /// match a voucher to a member.
        /// </summary>
        public long MemberCardNumber { get; set; }

        public string MemberGroup { get; set; }

        public int MemberGroupId { get; set; }

        public long MemberId { get; set; }

        public string MemberName { get; set; }

        public decimal MemberPoints { get; set; }

        public decimal RedeemablePointsTotal { get; set; }

        public string MemberSurname { get; set; }

        public string MobilePhone { get; set; }

        public string Nationality { get; set; }

        /// <summary>
        /// Sex and SexId are stored independently; nothing here keeps the enum and the number in
        /// agreement.
        /// </summary>
        public MemberSex? Sex { get; set; }

        public int? SexId { get; set; }

        public bool ShowCompanyName { get; set; }

        public string State { get; set; }

        public string StreetAddress { get; set; }

        public string StreetAddress2 { get; set; }

        /// <summary>
        /// Nullable, so a member may have no tier; CacheableLocalMemberTierModel.TierId is
        /// non-nullable and defaults to 0.
        /// </summary>
        public int? TierId { get; set; }

        public int? FavoriteLocationId { get; set; }

        public string PostCode { get; set; }

        public bool IsSMSMarketingAllowed { get; set; }

        public bool IsEmailValidated { get; set; }

        public bool IsMobileValidated { get; set; }

        public bool ReceivePromo { get; set; }

        public string AppleUserId { get; set; }

        public int MobilePhoneCountryId { get; set; }

        public decimal? PercentageDiscount { get; set; }

        public string VerificationCode { get; set; }
    }

    /// <summary>
    /// The MemberTierModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalMemberTierModel
    {
        public string TierDescription { get; set; }

        public int TierId { get; set; }
    }

    /// <summary>
    /// The MemberVoucherIssuedModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalMemberVoucherIssuedModel
    {
        public DateTime? ExpiryDate { get; set; }

        public bool IsRedeemed { get; set; }

        public DateTime IssuedDate { get; set; }

        public long MemberCardNumber { get; set; }

        public long MemberId { get; set; }

        /// <summary>
        /// The redeemed date, transaction id and total are nullable and kept apart from IsRedeemed;
        /// nothing here keeps the four in step.
        /// </summary>
        public DateTime? RedeemedDate { get; set; }

        public long? RedeemedTransactionId { get; set; }

        public decimal? RedeemedTransactionTotal { get; set; }

        public int TerminalNo { get; set; }

        public long TransactionId { get; set; }

        public string VoucherCode { get; set; }

        public int VoucherId { get; set; }
    }
}
