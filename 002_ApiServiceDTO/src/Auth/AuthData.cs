/*
 * Settable data holder for an auth context: identity fields, role names, lists of terminal,
 * location and venue ids, available portal pages, API client auth types and per-action Can flags,
 * with no logic of its own.
 */
using System;
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Auth
{
    /// <summary>
    /// The signed-in user's context as the backend reports it: who, which rights, which sites.
    /// </summary>
    public class AuthData
    {
        public ApiUserAuthContextType AuthContextType { get; set; }

        public bool IsAuthenticated { get; set; }

        public bool IsAdministrator { get; set; }

        public string AuthNiceName { get; set; }

        public long UserId { get; set; }

        /// <summary>
        /// None of the collections has an initializer, so Roles and the other lists stay null until
        /// a serializer or caller sets them.
        /// </summary>
        public IEnumerable<string> Roles { get; set; }

        public int GroupId { get; set; }

        public string Country { get; set; }

        public IEnumerable<int> Terminals { get; set; }

        public DateTime Timestamp { get; set; }

        public IEnumerable<int> Locations { get; set; }

        public IEnumerable<int> Venues { get; set; }

        public string Email { get; set; }

        public IEnumerable<PortalPageEnum> AvailablePages { get; set; }

        public int? LoyaltyAppId { get; set; }

        /// <summary>
        /// TokenId is a Guid and stays Guid.Empty when it is never set.
        /// </summary>
        public Guid TokenId { get; set; }

        /// <summary>
        /// The Can flags are plain bools that default to false, so a context built without them
        /// reports false for each action.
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

        public bool IsDirty { get; set; }
    }
}
