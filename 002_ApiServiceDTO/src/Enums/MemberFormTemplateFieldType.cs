/*
 * Fields a member form template can contain. Each carries a Description attribute equal to its own
 * name, so reading the description and calling ToString give the same text.
 */
using System.ComponentModel;

namespace ApiService.DTO.Enums
{
    public enum MemberFormTemplateFieldType
    {
        /// <summary>
        /// FirstName is fixed at 0 and the rest follow in listing order, so LastName is 5 and
        /// FavoriteLocation 11; inserting a member shifts every later number.
        /// </summary>
        [Description("FirstName")]
        FirstName = 0,

        [Description("Email")]
        Email,

        [Description("MobilePhone")]
        MobilePhone,

        [Description("MobilePhoneCountryId")]
        MobilePhoneCountryId,

        [Description("Password")]
        Password,

        [Description("LastName")]
        LastName,

        [Description("Birthdate")]
        Birthdate,

        [Description("Gender")]
        Gender,

        [Description("PostCode")]
        PostCode,

        [Description("City")]
        City,

        [Description("HomeLocation")]
        HomeLocation,

        [Description("FavoriteLocation")]
        FavoriteLocation
    }
}
