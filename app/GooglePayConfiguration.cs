using System.Collections.Generic;
using NORRATEC.Interfaces;

namespace NORRATEC.Start
{
    /// <summary>
    /// Google Pay for the app: card payments in Australian dollars, tokenized for the backend's
    /// checkout gateway, in Google's test environment (the app has no production merchant).
    /// </summary>
    public sealed class GooglePayConfiguration : IGooglePayConfiguration
    {
        public string GatewayMerchant => "trscheckout";

        public string MerchantId => "norratec";

        public IEnumerable<string> PaymentNetworks => new[] { "AMEX", "MASTERCARD", "VISA" };

        public IEnumerable<string> AuthMethods => new[] { "PAN_ONLY", "CRYPTOGRAM_3DS" };

        public string CountryCode => "AU";

        public string CurrencyCode => "AUD";

        public string MerchantName => "NORRATEC";

        public bool IsTestModeEnabled => true;
    }
}
