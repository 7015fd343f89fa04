/*
 * Holds a member record for LiteDB storage by extending MemberModel with a BsonId int key, the
 * ICacheableItem TimeStamp, and a MobilePhoneDialingCountryCode. The copying constructor takes the
 * member and the dialing code as separate arguments. It assigns the member's values one by one and
 * stores the code exactly as given. LocalStorageId and TimeStamp are left at 0 and
 * DateTime.MinValue for the caller to set. The empty constructor lets the LiteDB mapper create
 * instances when reading documents back.
 */
using ApiService.DTO.Member;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.Member
{
    /// <summary>
    /// Represents member
    /// </summary>
    public class LocalMemberModel : MemberModel, ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int      LocalStorageId  { get; set; }

        /// <summary>
        /// Last time the product was cached
        /// </summary>
        public DateTime TimeStamp { get; set; }

        /// <summary>
        /// Mobile phone dialing code
        /// </summary>
        public int MobilePhoneDialingCountryCode { get; set; }

        #region constructors
        /// <summary>
        /// Represents member
        /// </summary>
        public LocalMemberModel()
        {
        }

        /// <summary>
        /// Represents member
        /// </summary>
        /// <param name="model">member information</param>
        /// <param name="mobilePhoneDialingCountryCode">mobile phone dialing code</param>
        public LocalMemberModel(MemberModel model, int mobilePhoneDialingCountryCode)
        {
            // Every value comes from model, so a null model throws NullReferenceException on this
            // first read. Any member of MemberModel missing from this list keeps its default value
            // in the stored copy.
            ABN	 = model.ABN;
            AccountBalance	 = model.AccountBalance;
            AccountLimit	 = model.AccountLimit;
            BankAccountName	 = model.BankAccountName;
            BankAccountNumber	 = model.BankAccountNumber;
            BankName	 = model.BankName;
            Birthday	 = model.Birthday;
            City	 = model.City;
            ClerkId	 = model.ClerkId;
            CompanyName	 = model.CompanyName;
            CreatedDate	 = model.CreatedDate;
            EmailAddress	 = model.EmailAddress;
            EventOrgCode	 = model.EventOrgCode;
            EventSystemCardNumber	 = model.EventSystemCardNumber;
            HasAccount	 = model.HasAccount;
            HomePhone	 = model.HomePhone;
            HomeVenueNo	 = model.HomeVenueNo;
            IsActive	 = model.IsActive;
            IsFinancial	 = model.IsFinancial;
            IsOnlineRegistered	 = model.IsOnlineRegistered;
            LastChangedDate	 = model.LastChangedDate;
            MemberCardNumber	 = model.MemberCardNumber;
            MemberGroup	 = model.MemberGroup;
            MemberGroupId	 = model.MemberGroupId;
            MemberId	 = model.MemberId;
            MemberName	 = model.MemberName;
            MemberPoints	 = model.MemberPoints;
            MemberSurname	 = model.MemberSurname;
            MobilePhone	 = model.MobilePhone;
            Nationality	 = model.Nationality;
            Sex	 = model.Sex;
            SexId	 = model.SexId;
            ShowCompanyName	 = model.ShowCompanyName;
            State	 = model.State;
            StreetAddress	 = model.StreetAddress;
            StreetAddress2	 = model.StreetAddress2;
            TierId	 = model.TierId;
            FavoriteLocationId	 = model.FavoriteLocationId;
            PostCode	 = model.PostCode;
            IsSMSMarketingAllowed = model.IsSMSMarketingAllowed;
            IsEmailValidated	 = model.IsEmailValidated;
            IsMobileValidated = model.IsMobileValidated;
            ReceivePromo = model.ReceivePromo;
            AppleUserId = model.AppleUserId;
            // MobilePhoneCountryId comes from the member, while the dialing code on the next line
            // comes from the separate argument, so the two are set independently. For example,
            // passing 61 stores 61 whatever MobilePhoneCountryId holds.
            MobilePhoneCountryId = model.MobilePhoneCountryId;
            // When an instance is built with the parameterless constructor instead, this property
            // stays 0 until it is assigned.
            MobilePhoneDialingCountryCode = mobilePhoneDialingCountryCode;
        }
        #endregion
    }
}
