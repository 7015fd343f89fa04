/*
 * Unlike MemberModel, this body uses Name and Surname instead of MemberName and MemberSurname, and
 * IsMarketingAccepted where the profile update uses ReceivePromo.
 */
using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Member
{
    /// <summary>
    /// A new member's details; NewPassword is checked against the sign-up password policy.
    /// </summary>
    public class MemberSignUpRequestModel
    {
        public string EmailAddress { get; set; }

        public string Name { get; set; }

        public string Surname { get; set; }

        public string NewPassword { get; set; }

        public string MobilePhone { get; set; }

        public int MobilePhoneCountryId { get; set; }

        public DateTime? Birthday { get; set; }

        public MemberSex? Sex { get; set; }

        public string PostCode { get; set; }

        public string City { get; set; }

        public int? FavoriteLocationId { get; set; }

        public bool IsMarketingAccepted { get; set; }

        public bool IsSMSMarketingAllowed { get; set; }

        /// <summary>
        /// AppleUserId matches the property of the same name on MemberModel; it is a plain string
        /// that may be null.
        /// </summary>
        public string AppleUserId { get; set; }
    }
}
