/*
 * Profile update body whose property names match those on MemberModel. Birthday, Sex and
 * FavoriteLocationId are nullable, while MobilePhoneCountryId and both marketing flags always
 * carry a value, 0 or false when unset.
 */
using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Member
{
    /// <summary>
    /// The fields a member may change in their own profile.
    /// </summary>
    public class MemberProfileUpdateRequestModel
    {
        public string EmailAddress { get; set; }

        public string MemberName { get; set; }

        public string MemberSurname { get; set; }

        public string MobilePhone { get; set; }

        public int MobilePhoneCountryId { get; set; }

        public DateTime? Birthday { get; set; }

        public MemberSex? Sex { get; set; }

        public string PostCode { get; set; }

        public string City { get; set; }

        public int? FavoriteLocationId { get; set; }

        public bool ReceivePromo { get; set; }

        public bool IsSMSMarketingAllowed { get; set; }
    }
}
