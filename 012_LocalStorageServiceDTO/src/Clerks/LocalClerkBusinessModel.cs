/*
 * Stores a clerk record in LiteDB as a cacheable document. The class extends ClerkBusinessModel
 * and adds an int primary key marked with BsonId, plus the cache TimeStamp required by
 * ICacheableItem. The parameterless constructor gives the LiteDB mapper a way to build instances
 * when reading documents back. The second constructor turns an existing ClerkBusinessModel into a
 * storable one by assigning its members one at a time. Neither constructor sets LocalStorageId or
 * TimeStamp, so the key stays 0 and TimeStamp stays DateTime.MinValue until the code that saves
 * the object assigns them.
 */
using CacheService.Abstraction;
using LiteDB;
using System;
using BusinessLogic.Shared.ClerkBusinessLogic;

namespace LocalStorageService.DTO.Clerks
{
    /// <summary>
    /// represents a clerks local storage model
    /// </summary>
    public class LocalClerkBusinessModel : ClerkBusinessModel, ICacheableItem
    {

        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int      LocalStorageId  { get; set; }

        /// <summary>
        /// Last time the product was cached
        /// </summary>
        public DateTime TimeStamp       { get; set; }

        #region constructors
        /// <summary>
        /// represents a clerks local storage model
        /// </summary>
        public LocalClerkBusinessModel()
        { }

        /// <summary>
        /// represents a clerks local storage model
        /// </summary>
        /// <param name="clerkBusinessModel">clerk information</param>
        public LocalClerkBusinessModel(ClerkBusinessModel clerkBusinessModel)
        {
            // Every value is read from clerkBusinessModel, so a null argument throws
            // NullReferenceException here before anything is assigned. Each line is a plain
            // property assignment, so an object-valued member such as Roles ends up referring to
            // whatever the source property returns rather than to anything built in this
            // constructor.
            AuthContextType                = clerkBusinessModel.AuthContextType;
            IsAuthenticated                = clerkBusinessModel.IsAuthenticated;
            IsAdministrator                = clerkBusinessModel.IsAdministrator;
            AuthNiceName                   = clerkBusinessModel.AuthNiceName;
            UserId                         = clerkBusinessModel.UserId;
            Roles                          = clerkBusinessModel.Roles;
            GroupId                        = clerkBusinessModel.GroupId;
            Country                        = clerkBusinessModel.Country;
            Country                        = clerkBusinessModel.Country;
            Terminals                      = clerkBusinessModel.Terminals;
            // Timestamp, with a lower-case s, is an inherited member taken from the source. It is
            // a different property from the TimeStamp declared in this class, which this
            // constructor leaves at DateTime.MinValue.
            Timestamp                      = clerkBusinessModel.Timestamp;
            Locations                      = clerkBusinessModel.Locations;
            Venues                         = clerkBusinessModel.Venues;
            Email                          = clerkBusinessModel.Email;
            AvailablePages                 = clerkBusinessModel.AvailablePages;
            LoyaltyAppId                   = clerkBusinessModel.LoyaltyAppId;
            TokenId                        = clerkBusinessModel.TokenId;
            CanCreateTransfers             = clerkBusinessModel.CanCreateTransfers;
            CanReceiveTransfers            = clerkBusinessModel.CanReceiveTransfers;
            CanApproveTransfers            = clerkBusinessModel.CanApproveTransfers;
            CanCreatePurchaseOrders        = clerkBusinessModel.CanCreatePurchaseOrders;
            CanApprovePurchaseOrders       = clerkBusinessModel.CanApprovePurchaseOrders;
            CanCreateInvoices              = clerkBusinessModel.CanCreateInvoices;
            CanCommitInvoices              = clerkBusinessModel.CanCommitInvoices;
            CanCreateStocktakes            = clerkBusinessModel.CanCreateStocktakes;
            CanCommitStocktakes            = clerkBusinessModel.CanCommitStocktakes;
            CanCreateStockAdjustments      = clerkBusinessModel.CanCreateStockAdjustments;
            CanEditProductPrices           = clerkBusinessModel.CanEditProductPrices;
            ApiClientAuthTypes             = clerkBusinessModel.ApiClientAuthTypes;
            // IsDirty is carried over unchanged, so a clerk flagged dirty in the source is stored
            // as dirty and reads back that way from local storage.
            IsDirty                        = clerkBusinessModel.IsDirty;
            ClerkId                        = clerkBusinessModel.ClerkId;
            ClerkLogon                     = clerkBusinessModel.ClerkLogon;
            ClerkName                      = clerkBusinessModel.ClerkName;
            ClerkSurname                   = clerkBusinessModel.ClerkSurname;
            ClerkGroupId                   = clerkBusinessModel.ClerkGroupId;
            ClerkGroupDescription          = clerkBusinessModel.ClerkGroupDescription;
            ClerkPassword                  = clerkBusinessModel.ClerkPassword;
            IsActive                       = clerkBusinessModel.IsActive;
            IsAdministrator                = clerkBusinessModel.IsAdministrator;
            HomePhone                      = clerkBusinessModel.HomePhone;
            MobilePhone                    = clerkBusinessModel.MobilePhone;
            Address                        = clerkBusinessModel.Address;
            State                          = clerkBusinessModel.State;
            City                           = clerkBusinessModel.City;
            Postcode                       = clerkBusinessModel.Postcode;
            EmergencyContactName           = clerkBusinessModel.EmergencyContactName;
            EmergencyContactSurname        = clerkBusinessModel.EmergencyContactSurname;
            EmergencyContactPhone          = clerkBusinessModel.EmergencyContactPhone;
            Email                          = clerkBusinessModel.Email;
            // DateHired and DateTerminated are assigned exactly as the source holds them, with no
            // conversion or range check applied here.
            DateHired                      = clerkBusinessModel.DateHired;
            DateTerminated                 = clerkBusinessModel.DateTerminated;
            SalesSubTotalDay               = clerkBusinessModel.SalesSubTotalDay;
            TerminalNo                     = clerkBusinessModel.TerminalNo;
            PrimaryLabourRoleID            = clerkBusinessModel.PrimaryLabourRoleID;
            PayrollIDNumber                = clerkBusinessModel.PayrollIDNumber;
            ClerkAlphaName                 = clerkBusinessModel.ClerkAlphaName;
            DateOfBirth                    = clerkBusinessModel.DateOfBirth;
            HomeAddress                    = clerkBusinessModel.HomeAddress;
            ClerkClassification            = clerkBusinessModel.ClerkClassification;
            ClerkPayRate                   = clerkBusinessModel.ClerkPayRate;
            HomeVenueNo                    = clerkBusinessModel.HomeVenueNo;
            // Any base member not named in this list keeps its default value in the stored
            // document. A member added to ClerkBusinessModel therefore needs its own line here to
            // survive the round trip through local storage.
            LabourRoleGroupID              = clerkBusinessModel.LabourRoleGroupID;
        }
        #endregion
    }
}
