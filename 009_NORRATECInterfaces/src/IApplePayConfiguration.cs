/*
 * Read-only Apple Pay settings: merchant id, accepted card networks, and country and currency
 * codes.
 */
using System.Collections.Generic;

namespace NORRATEC.Interfaces
{
    public interface IApplePayConfiguration
    {
        string MerchantId { get; }
        IEnumerable<string> PaymentNetworks { get; }
        string CountryCode { get; }
        string CurrencyCode { get; }
    }
}
