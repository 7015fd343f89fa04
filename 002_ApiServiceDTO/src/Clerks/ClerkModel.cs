/*
 * Settable data holder for a clerk's record: identity and group, logon and password, contact and
 * emergency contact details, employment dates, pay and labour role data, and the home venue.
 */
using System;

namespace ApiService.DTO.Clerks
{
    /// <summary>
    /// A clerk record as the backend holds it.
    /// </summary>
    public class ClerkModel
    {
        public long ClerkId { get; set; }

        /// <summary>
        /// ClerkLogon is nullable, unlike ClerkId, so a clerk can be held without a logon value.
        /// </summary>
        public long? ClerkLogon { get; set; }

        public string ClerkName { get; set; }

        public string ClerkSurname { get; set; }

        public int ClerkGroupId { get; set; }

        public string ClerkGroupDescription { get; set; }

        public string ClerkPassword { get; set; }

        public bool IsActive { get; set; }

        public bool IsAdministrator { get; set; }

        public string HomePhone { get; set; }

        public string MobilePhone { get; set; }

        public string Address { get; set; }

        public string State { get; set; }

        public string City { get; set; }

        public string Postcode { get; set; }

        public string EmergencyContactName { get; set; }

        public string EmergencyContactSurname { get; set; }

        public string EmergencyContactPhone { get; set; }

        public string Email { get; set; }

        /// <summary>
        /// DateHired, DateTerminated and DateOfBirth are nullable, so code using them must allow
        /// for a missing date.
        /// </summary>
        public DateTime? DateHired { get; set; }

        public DateTime? DateTerminated { get; set; }

        public decimal SalesSubTotalDay { get; set; }

        public int TerminalNo { get; set; }

        /// <summary>
        /// PrimaryLabourRoleID and LabourRoleGroupID are nullable ints, while ClerkClassification
        /// and HomeVenueNo always carry a value.
        /// </summary>
        public int? PrimaryLabourRoleID { get; set; }

        public string PayrollIDNumber { get; set; }

        public string ClerkAlphaName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string HomeAddress { get; set; }

        public int ClerkClassification { get; set; }

        public decimal ClerkPayRate { get; set; }

        public int HomeVenueNo { get; set; }

        public int? LabourRoleGroupID { get; set; }
    }
}
