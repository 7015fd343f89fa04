/*
 * Turns member, member tier and issued voucher API models into CacheableItem subclasses for local
 * storage. Each type pairs a parameterless constructor for LiteDB with a constructor that copies
 * the source model's values one property at a time. Nothing is checked or converted, so the cached
 * objects mirror the API data at the moment they are built.
 */
using ApiService.DTO.Member;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.Member
{
    public partial class CacheableLocalMemberModel : CacheableItem
    {
        /// <summary>
        /// Parameterless constructor for LiteDB when reading stored members; not meant for direct
        /// use.
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMemberModel()
        {

        }

        /// <summary>
        /// Copies identity, contact, account, loyalty and validation values from the model; a
        /// property added to MemberModel needs a line here, or it stays at its default in the
        /// cache.
        /// </summary>
        public CacheableLocalMemberModel(MemberModel model)
        {
            ABN = model.ABN;
            // Balance, limit and the points figures below are copied once at construction, so a
            // cached member shows the amounts from when it was built.
            AccountBalance = model.AccountBalance;
            AccountLimit = model.AccountLimit;
            BankAccountName = model.BankAccountName;
            BankAccountNumber = model.BankAccountNumber;
            BankName = model.BankName;
            Birthday = model.Birthday;
            City = model.City;
            ClerkId = model.ClerkId;
            CompanyName = model.CompanyName;
            CreatedDate = model.CreatedDate;
            EmailAddress = model.EmailAddress;
            EventOrgCode = model.EventOrgCode;
            EventSystemCardNumber = model.EventSystemCardNumber;
            HasAccount = model.HasAccount;
            HomePhone = model.HomePhone;
            HomeVenueNo = model.HomeVenueNo;
            IsActive = model.IsActive;
            IsFinancial = model.IsFinancial;
            IsOnlineRegistered = model.IsOnlineRegistered;
            LastChangedDate = model.LastChangedDate;
            MemberCardNumber = model.MemberCardNumber;
            // MemberGroup and MemberGroupId, like Sex and SexId below, are copied side by side, so
            // the text and the id stay paired as the source had them.
            MemberGroup = model.MemberGroup;
            MemberGroupId = model.MemberGroupId;
            MemberId = model.MemberId;
            MemberName = model.MemberName;
            MemberPoints = model.MemberPoints;
            RedeemablePointsTotal = model.RedeemablePointsTotal;
            MemberSurname = model.MemberSurname;
            MobilePhone = model.MobilePhone;
            Nationality = model.Nationality;
            Sex = model.Sex;
            SexId = model.SexId;
            ShowCompanyName = model.ShowCompanyName;
            State = model.State;
            StreetAddress = model.StreetAddress;
            StreetAddress2 = model.StreetAddress2;
            TierId = model.TierId;
            FavoriteLocationId = model.FavoriteLocationId;
            PostCode = model.PostCode;
            IsSMSMarketingAllowed = model.IsSMSMarketingAllowed;
            IsEmailValidated = model.IsEmailValidated;
            IsMobileValidated = model.IsMobileValidated;
            ReceivePromo = model.ReceivePromo;
            AppleUserId = model.AppleUserId;
            MobilePhoneCountryId = model.MobilePhoneCountryId;
            PercentageDiscount = model.PercentageDiscount;
            VerificationCode = model.VerificationCode;
        }
    }

    public partial class CacheableLocalMemberTierModel : CacheableItem
    {
        /// <summary>
        /// Parameterless constructor for LiteDB reads.
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMemberTierModel()
        {

        }

        public CacheableLocalMemberTierModel(MemberTierModel model)
        {
            TierDescription = model.TierDescription;
            TierId = model.TierId;
        }
    }



    public partial class CacheableLocalMemberVoucherIssuedModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalMemberVoucherIssuedModel()
        {

        }

        /// <summary>
        /// Copies issue, redemption and transaction details as they stand; for a voucher not yet
        /// redeemed, the redemption fields keep whatever the source holds.
        /// </summary>
        public CacheableLocalMemberVoucherIssuedModel(MemberVoucherIssuedModel model)
        {
            ExpiryDate = model.ExpiryDate;
            IsRedeemed = model.IsRedeemed;
            IssuedDate = model.IssuedDate;
            MemberCardNumber = model.MemberCardNumber;
            MemberId = model.MemberId;
            RedeemedDate = model.RedeemedDate;
            RedeemedTransactionId = model.RedeemedTransactionId;
            RedeemedTransactionTotal = model.RedeemedTransactionTotal;
            TerminalNo = model.TerminalNo;
            TransactionId = model.TransactionId;
            VoucherCode = model.VoucherCode;
            VoucherId = model.VoucherId;
        }
    }
}
