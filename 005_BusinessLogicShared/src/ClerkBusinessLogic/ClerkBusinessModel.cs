/*
 * Merges an authenticated user's AuthData and a ClerkModel into one mutable object, so session
 * permissions and a clerk's record travel together. The two-argument constructor copies the auth
 * fields first and the clerk fields second. Where both sources carry the same property
 * (IsAdministrator, Email), the clerk's value is the one kept because it is written last. No value
 * is validated or derived; each is a straight copy. The parameterless constructor leaves
 * everything at defaults for callers that fill the properties through setters.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using ApiService.DTO.Enums;

namespace BusinessLogic.Shared.ClerkBusinessLogic
{
    public class ClerkBusinessModel
    {
        // AuthData

        public ApiUserAuthContextType AuthContextType { get; set; }

        public bool IsAuthenticated { get; set; }

        /// <summary>
        /// When built by the two-argument constructor, this holds ClerkModel.IsAdministrator, not
        /// AuthData.IsAdministrator, because the clerk copy runs after the auth copy.
        /// </summary>
        public bool IsAdministrator { get; set; }

        public string AuthNiceName { get; set; }

        public long UserId { get; set; }

        /// <summary>
        /// Assigned by reference in the two-argument constructor, so this model and the source
        /// AuthData share the same sequence; the same holds for Terminals, Locations, Venues,
        /// AvailablePages and ApiClientAuthTypes.
        /// </summary>
        public IEnumerable<string> Roles { get; set; }

        public int GroupId { get; set; }

        public string Country { get; set; }

        public IEnumerable<int> Terminals { get; set; }

        public DateTime Timestamp { get; set; }

        public IEnumerable<int> Locations { get; set; }

        public IEnumerable<int> Venues { get; set; }

        /// <summary>
        /// Set twice by the two-argument constructor, first from AuthData and then from ClerkModel,
        /// so the clerk's email is what remains.
        /// </summary>
        public string Email { get; set; }

        public IEnumerable<PortalPageEnum> AvailablePages { get; set; }

        public int? LoyaltyAppId { get; set; }

        public Guid TokenId { get; set; }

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

        public bool IsDirty { get; set; }

        // ClerkModel

        public long ClerkId { get; set; }

        public long? ClerkLogon { get; set; }

        public string ClerkName { get; set; }

        public string ClerkSurname { get; set; }

        /// <summary>
        /// Kept apart from GroupId, which comes from AuthData; the constructor copies both and
        /// never reconciles them.
        /// </summary>
        public int ClerkGroupId { get; set; }

        public string ClerkGroupDescription { get; set; }

        /// <summary>
        /// Holds whatever ClerkModel.ClerkPassword carries; this class does not transform it.
        /// </summary>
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

        public DateTime? DateHired { get; set; }

        public DateTime? DateTerminated { get; set; }

        public decimal SalesSubTotalDay { get; set; }

        public int TerminalNo { get; set; }

        public int? PrimaryLabourRoleID { get; set; }

        public string PayrollIDNumber { get; set; }

        public string ClerkAlphaName { get; set; }

        public DateTime? DateOfBirth { get; set; }

        public string HomeAddress { get; set; }

        public int ClerkClassification {get;set;}

        public decimal ClerkPayRate { get; set; }

        public int HomeVenueNo { get;  set; }

        public int? LabourRoleGroupID { get; set; }

        /// <summary>
        /// Leaves every property at its type default (null references, zero numbers, false flags)
        /// for callers that set properties one by one.
        /// </summary>
        public ClerkBusinessModel()
        {
        }

        /// <summary>
        /// The auth fields are copied before the clerk fields, and that order decides which source
        /// wins for IsAdministrator and Email; swapping the two blocks would flip both results.
        /// </summary>
        public ClerkBusinessModel(AuthData authData, ClerkModel clerkModel)
        {
            AuthContextType = authData.AuthContextType;
            IsAuthenticated = authData.IsAuthenticated;
            IsAdministrator = authData.IsAdministrator;
            AuthNiceName = authData.AuthNiceName;
            UserId = authData.UserId;
            Roles = authData.Roles;
            GroupId = authData.GroupId;
            Country = authData.Country;
            Country = authData.Country;
            Terminals = authData.Terminals;
            Timestamp = authData.Timestamp;
            Locations = authData.Locations;
            Venues = authData.Venues;
            Email = authData.Email;
            AvailablePages = authData.AvailablePages;
            LoyaltyAppId = authData.LoyaltyAppId;
            TokenId = authData.TokenId;
            CanCreateTransfers = authData.CanCreateTransfers;
            CanReceiveTransfers = authData.CanReceiveTransfers;
            CanApproveTransfers = authData.CanApproveTransfers;
            CanCreatePurchaseOrders = authData.CanCreatePurchaseOrders;
            CanApprovePurchaseOrders = authData.CanApprovePurchaseOrders;
            CanCreateInvoices = authData.CanCreateInvoices;
            CanCommitInvoices = authData.CanCommitInvoices;
            CanCreateStocktakes = authData.CanCreateStocktakes;
            CanCommitStocktakes = authData.CanCommitStocktakes;
            CanCreateStockAdjustments = authData.CanCreateStockAdjustments;
            CanEditProductPrices = authData.CanEditProductPrices;
            ApiClientAuthTypes = authData.ApiClientAuthTypes;
            IsDirty = authData.IsDirty;

            // The clerk block runs second, so any property it shares with the auth block
            // overwrites the auth value.
            ClerkId = clerkModel.ClerkId;
            ClerkLogon = clerkModel.ClerkLogon;
            ClerkName = clerkModel.ClerkName;
            ClerkSurname = clerkModel.ClerkSurname;
            ClerkGroupId = clerkModel.ClerkGroupId;
            ClerkGroupDescription = clerkModel.ClerkGroupDescription;
            ClerkPassword = clerkModel.ClerkPassword;
            IsActive = clerkModel.IsActive;
            // Replaces the administrator flag copied from AuthData above; for example, auth true
            // and clerk false leaves false.
            IsAdministrator = clerkModel.IsAdministrator;
            HomePhone = clerkModel.HomePhone;
            MobilePhone = clerkModel.MobilePhone;
            Address = clerkModel.Address;
            State = clerkModel.State;
            City = clerkModel.City;
            Postcode = clerkModel.Postcode;
            EmergencyContactName = clerkModel.EmergencyContactName;
            EmergencyContactSurname = clerkModel.EmergencyContactSurname;
            EmergencyContactPhone = clerkModel.EmergencyContactPhone;
            // Replaces the auth email copied earlier; a null clerk email leaves null even when
            // AuthData had an address.
            Email = clerkModel.Email;
            DateHired = clerkModel.DateHired;
            DateTerminated = clerkModel.DateTerminated;
            SalesSubTotalDay = clerkModel.SalesSubTotalDay;
            TerminalNo = clerkModel.TerminalNo;
            PrimaryLabourRoleID = clerkModel.PrimaryLabourRoleID;
            PayrollIDNumber = clerkModel.PayrollIDNumber;
            ClerkAlphaName = clerkModel.ClerkAlphaName;

            DateOfBirth = clerkModel.DateOfBirth;
            HomeAddress = clerkModel.HomeAddress;
            ClerkClassification = clerkModel.ClerkClassification;
            ClerkPayRate = clerkModel.ClerkPayRate;
            HomeVenueNo = clerkModel.HomeVenueNo;
            LabourRoleGroupID = clerkModel.LabourRoleGroupID;
        }
    }
}
