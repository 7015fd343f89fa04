/*
 * Read-only Google Pay settings: gateway and merchant identifiers, accepted networks and auth
 * methods, country and currency codes, merchant name, and a test-mode switch.
 */
using System.Collections.Generic;

namespace NORRATEC.Interfaces
{
    public interface IGooglePayConfiguration
    {
        string GatewayMerchant { get; }
        string MerchantId { get; }
        IEnumerable<string> PaymentNetworks { get; }
        IEnumerable<string> AuthMethods { get; }
        string CountryCode { get; }
        string CurrencyCode { get; }
        string MerchantName { get; }
        bool IsTestModeEnabled { get; }
    }
}
