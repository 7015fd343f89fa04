/*
 * Snapshots a ClerkBusinessModel into a CacheableItem for local storage. The mapping constructor
 * copies authentication context, permission flags and clerk profile data one property at a time.
 * The empty constructor lets LiteDB build instances when it reads stored documents back.
 */
using BusinessLogic.Shared.ClerkBusinessLogic;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.Clerks
{
    public partial class CacheableLocalClerkBusinessModel : CacheableItem
    {
        /// <summary>
        /// Kept for LiteDB, which needs a parameterless constructor to materialise stored
        /// documents; the Obsolete mark makes any direct call from application code raise a
        /// warning, steering callers to the mapping constructor.
        /// </summary>
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalClerkBusinessModel()
        {

        }

        /// <summary>
        /// Copies each value from the given model without validating or transforming it; a null
        /// model throws a NullReferenceException on the first read.
        /// </summary>
        public CacheableLocalClerkBusinessModel(ClerkBusinessModel clerkBusinessModel)
        {
            // Authentication and session values come first; any new property on ClerkBusinessModel
            // needs its own line in this constructor, or it is left at its default in the cached
            // copy.
            AuthContextType = clerkBusinessModel.AuthContextType;
            IsAuthenticated = clerkBusinessModel.IsAuthenticated;
            IsAdministrator = clerkBusinessModel.IsAdministrator;
            AuthNiceName = clerkBusinessModel.AuthNiceName;
            UserId = clerkBusinessModel.UserId;
            Roles = clerkBusinessModel.Roles;
            GroupId = clerkBusinessModel.GroupId;
            Country = clerkBusinessModel.Country;
            Country = clerkBusinessModel.Country;
            Terminals = clerkBusinessModel.Terminals;
            // Timestamp is taken from the source model, not set here, so the cached record carries
            // the source's time.
            Timestamp = clerkBusinessModel.Timestamp;
            Locations = clerkBusinessModel.Locations;
            Venues = clerkBusinessModel.Venues;
            Email = clerkBusinessModel.Email;
            AvailablePages = clerkBusinessModel.AvailablePages;
            LoyaltyAppId = clerkBusinessModel.LoyaltyAppId;
            TokenId = clerkBusinessModel.TokenId;
            // Permission flags are copied one to one, so a cached clerk has exactly the rights the
            // source model had when this instance was built; later rights changes show up only
            // after a new instance is built.
            CanCreateTransfers = clerkBusinessModel.CanCreateTransfers;
            CanReceiveTransfers = clerkBusinessModel.CanReceiveTransfers;
            CanApproveTransfers = clerkBusinessModel.CanApproveTransfers;
            CanCreatePurchaseOrders = clerkBusinessModel.CanCreatePurchaseOrders;
            CanApprovePurchaseOrders = clerkBusinessModel.CanApprovePurchaseOrders;
            CanCreateInvoices = clerkBusinessModel.CanCreateInvoices;
            CanCommitInvoices = clerkBusinessModel.CanCommitInvoices;
            CanCreateStocktakes = clerkBusinessModel.CanCreateStocktakes;
            CanCommitStocktakes = clerkBusinessModel.CanCommitStocktakes;
            CanCreateStockAdjustments = clerkBusinessModel.CanCreateStockAdjustments;
            CanEditProductPrices = clerkBusinessModel.CanEditProductPrices;
            ApiClientAuthTypes = clerkBusinessModel.ApiClientAuthTypes;
            // IsDirty is carried over from the source rather than reset, so a change already
            // marked on the business model stays marked in the cache.
            IsDirty = clerkBusinessModel.IsDirty;
            ClerkId = clerkBusinessModel.ClerkId;
            ClerkLogon = clerkBusinessModel.ClerkLogon;
            ClerkName = clerkBusinessModel.ClerkName;
            ClerkSurname = clerkBusinessModel.ClerkSurname;
            ClerkGroupId = clerkBusinessModel.ClerkGroupId;
            ClerkGroupDescription = clerkBusinessModel.ClerkGroupDescription;
            ClerkPassword = clerkBusinessModel.ClerkPassword;
            IsActive = clerkBusinessModel.IsActive;
            IsAdministrator = clerkBusinessModel.IsAdministrator;
            HomePhone = clerkBusinessModel.HomePhone;
            MobilePhone = clerkBusinessModel.MobilePhone;
            Address = clerkBusinessModel.Address;
            State = clerkBusinessModel.State;
            City = clerkBusinessModel.City;
            Postcode = clerkBusinessModel.Postcode;
            EmergencyContactName = clerkBusinessModel.EmergencyContactName;
            EmergencyContactSurname = clerkBusinessModel.EmergencyContactSurname;
            EmergencyContactPhone = clerkBusinessModel.EmergencyContactPhone;
            Email = clerkBusinessModel.Email;
            DateHired = clerkBusinessModel.DateHired;
            DateTerminated = clerkBusinessModel.DateTerminated;
            SalesSubTotalDay = clerkBusinessModel.SalesSubTotalDay;
            TerminalNo = clerkBusinessModel.TerminalNo;
            PrimaryLabourRoleID = clerkBusinessModel.PrimaryLabourRoleID;
            PayrollIDNumber = clerkBusinessModel.PayrollIDNumber;
            ClerkAlphaName = clerkBusinessModel.ClerkAlphaName;
            DateOfBirth = clerkBusinessModel.DateOfBirth;
            HomeAddress = clerkBusinessModel.HomeAddress;
            ClerkClassification = clerkBusinessModel.ClerkClassification;
            ClerkPayRate = clerkBusinessModel.ClerkPayRate;
            HomeVenueNo = clerkBusinessModel.HomeVenueNo;
            LabourRoleGroupID = clerkBusinessModel.LabourRoleGroupID;
        }
    }
}
