using System;
using System.Globalization;
using Newtonsoft.Json.Linq;
using NORRATEC.Interfaces;

namespace NORRATEC.Android.Shared.Helpers
{
    /// <summary>
    /// Builds the Google Pay API (version 2) requests from the app's Google Pay configuration: card
    /// payments tokenized for the configured gateway.
    /// </summary>
    public static class GooglePaymentRequestHelper
    {
        public static GooglePayRequestJson GetReadyToPayRequest(IGooglePayConfiguration configuration)
        {
            var request = GetBaseRequest();
            request["allowedPaymentMethods"] = new JArray(GetCardPaymentMethod(configuration));

            return new GooglePayRequestJson(request);
        }

        /// <summary>
        /// The total is sent as a final price with two decimals.
        /// </summary>
        public static GooglePayRequestJson GetPaymentDataRequest(decimal totalToPay, IGooglePayConfiguration configuration)
        {
            var request = GetBaseRequest();
            request["allowedPaymentMethods"] = new JArray(GetCardPaymentMethod(configuration));
            request["transactionInfo"] = new JObject
            {
                ["totalPrice"] = totalToPay.ToString("0.00", CultureInfo.InvariantCulture),
                ["totalPriceStatus"] = "FINAL",
                ["countryCode"] = configuration.CountryCode,
                ["currencyCode"] = configuration.CurrencyCode
            };
            request["merchantInfo"] = new JObject
            {
                ["merchantName"] = configuration.MerchantName
            };

            return new GooglePayRequestJson(request);
        }

        private static JObject GetBaseRequest() => new JObject
        {
            ["apiVersion"] = 2,
            ["apiVersionMinor"] = 0
        };

        private static JObject GetCardPaymentMethod(IGooglePayConfiguration configuration) => new JObject
        {
            ["type"] = "CARD",
            ["parameters"] = new JObject
            {
                ["allowedAuthMethods"] = new JArray(configuration.AuthMethods),
                ["allowedCardNetworks"] = new JArray(configuration.PaymentNetworks)
            },
            ["tokenizationSpecification"] = new JObject
            {
                ["type"] = "PAYMENT_GATEWAY",
                ["parameters"] = new JObject
                {
                    ["gateway"] = configuration.GatewayMerchant,
                    ["gatewayMerchantId"] = configuration.MerchantId
                }
            }
        };

        /// <summary>
        /// A request as JSON text (ToString). Disposable like the platform's JSON objects the
        /// callers scope it as; it holds nothing to release.
        /// </summary>
        public sealed class GooglePayRequestJson : IDisposable
        {
            private readonly string _json;

            internal GooglePayRequestJson(JObject request)
            {
                _json = request.ToString(Newtonsoft.Json.Formatting.None);
            }

            public override string ToString() => _json;

            public void Dispose()
            {
            }
        }
    }
}
