// Stand-in for Xamarin.GooglePlayServices.Wallet (Android.Gms.Wallet.PaymentDataRequest): the
// Google Pay API request for a payment (methods, gateway, amount, merchant).
using Newtonsoft.Json.Linq;

namespace Android.Gms.Wallet
{
    public sealed class PaymentDataRequest : Java.Lang.Object
    {
        private PaymentDataRequest(JObject json)
        {
            Json = json;
        }

        internal JObject Json { get; }

        /// <summary>
        /// Text that is no JSON object throws.
        /// </summary>
        public static PaymentDataRequest FromJson(string json) => new PaymentDataRequest(JObject.Parse(json));
    }
}
