/*
 * Holds the cached clerk's account, permission, contact and employment data as plain settable
 * properties with no checks or defaults of their own, so each value is exactly what the caller
 * last assigned.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace LocalStorageService.DTO.Clerks
{
    /// <summary>
    /// The ClerkBusinessModel fields kept in the cache.
    /// </summary>
    public partial class CacheableLocalClerkBusinessModel
    {
        public ApiUserAuthContextType AuthContextType { get; set; }

        public bool IsAuthenticated { get; set; }

        public bool IsAdministrator { get; set; }

        public string AuthNiceName { get; set; }

        public long UserId { get; set; }

        /// <summary>
        /// Roles and the other sequence properties stay null until assigned, and keep whatever
        /// sequence they are given.
        /// </summary>
        public IEnumerable<string> Roles { get; set; }

        public int GroupId { get; set; }

        public string Country { get; set; }

        public IEnumerable<int> Terminals { get; set; }

        /// <summary>
        /// Unset, Timestamp is DateTime.MinValue and TokenId below is Guid.Empty, because these
        /// value types cannot be null.
        /// </summary>
        public DateTime Timestamp { get; set; }

        public IEnumerable<int> Locations { get; set; }

        public IEnumerable<int> Venues { get; set; }

        public string Email { get; set; }

        public IEnumerable<PortalPageEnum> AvailablePages { get; set; }

        public int? LoyaltyAppId { get; set; }

        public Guid TokenId { get; set; }

        /// <summary>
        /// The Can flags default to false, so a record filled without them reads as having none of
        /// these permissions.
        /// </summary>
        public bool CanCreateTransfers { get; set; }

        public bool CanReceiveTransfers { get; set; }

        public bool CanApproveTransfers { get; set; }

        public bool CanCreatePurchaseOrders { get; set; }

        public bool CanApprovePurchaseOrders { get; set; }

        public bool CanCreateInvoices { get; set; }

        public bool CanCommitInvoices { get; set; }

        public bool CanCreateStocktakes { get; set; }

        public bool CanCommitStocktakes { get; set; }

        public bool CanCreateStockAdjustments { get; set; }

        public bool CanEditProductPrices { get; set; }

        public IEnumerable<ApiClientAppAuthContextType> ApiClientAuthTypes { get; set; }

        /// <summary>
        /// IsDirty is a plain flag; nothing here sets or clears it.
        /// </summary>
        public bool IsDirty { get; set; }

        public long ClerkId { get; set; }

        /// <summary>
        /// ClerkLogon is nullable while ClerkId is not, so a clerk can be stored with no logon but
        /// always has an id, zero if unset.
        /// </summary>
        public long? ClerkLogon { get; set; }

        public string ClerkName { get; set; }

        public string ClerkSurname { get; set; }

        public int ClerkGroupId { get; set; }

        public string ClerkGroupDescription { get; set; }

        public string ClerkPassword { get; set; }

        public bool IsActive { get; set; }

        public string HomePhone { get; set; }

        public string MobilePhone { get; set; }

        public string Address { get; set; }

        public string State { get; set; }

        public string City { get; set; }

        public string Postcode { get; set; }

        public string EmergencyContactName { get; set; }

        public string EmergencyContactSurname { get; set; }

        public string EmergencyContactPhone { get; set; }

        /// <summary>
        /// The nullable dates, such as DateHired and DateTerminated, keep an absent date distinct
        /// from a real one, where a plain DateTime would default to DateTime.MinValue.
        /// </summary>
        public DateTime? DateHired { get; set; }

        public DateTime? DateTerminated { get; set; }

        /// <summary>
        /// Amounts such as SalesSubTotalDay and ClerkPayRate are decimal and default to zero.
        /// </summary>
        public decimal SalesSubTotalDay { get; set; }

        public int TerminalNo { get; set; }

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
