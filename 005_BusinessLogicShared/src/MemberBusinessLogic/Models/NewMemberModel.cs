using System;
using ApiService.DTO.Enums;

namespace BusinessLogic.Shared.MemberBusinessLogic.Models
{
    /// <summary>
    /// Represents a new member for registration
    /// </summary>
    public struct NewMemberModel
    {
        /// <summary>
        /// A value type, so assigning or passing it copies every field and changes to a copy do not
        /// reach the caller's instance.
        /// </summary>
        public long? PartialMemberId { get; set; }

        /// <summary>
        /// Nullable so that a member can be registered without a card number.
        /// </summary>
        public long? CardNo { get; set; }

        public string EmailAddress { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string PostCode { get; set; }

        public string City { get; set; }

        public int? FavoriteLocationId { get; set; }

        public DateTime? Birthday { get; set; }

        public string NewPassword { get; set; }

        public string MobilePhone { get; set; }

        /// <summary>
        /// Not nullable, so an unset value reads as zero rather than as missing.
        /// </summary>
        public int MobilePhoneCountryId { get; set; }

        /// <summary>
        /// Null means no sex was given.
        /// </summary>
        public MemberSex? Sex { get; set; }

        public bool IsMarketingAccepted { get; set; }
        
        public bool IsSocialMediaMember { get; set; }

        public bool IsSMSMarketingAllowed { get; set; }

        /// <summary>
        /// Indicates whether the user has registered from Online LoyaltyApp
        /// </summary>
        public bool IsOnlineRegistered { get; set; }

        /// <summary>
        /// Indicates whether the member email is validated
        /// </summary>
        public bool IsEmailValidated { get; set; }

        /// <summary>
        /// Indicates whether the member mobile is validated
        /// </summary>
        public bool IsMobileValidated { get; set; }

        /// <summary>
        /// Gets the apple user id of the member
        /// </summary>
        public string AppleUserId { get; set; }

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        public bool HasAccount { get; set; }
    }
}
