// Stand-in for Xamarin.GooglePlayServices.Wallet (Android.Gms.Wallet.IsReadyToPayRequest): the
// Google Pay API request asking whether the user can pay with the allowed methods.
using Newtonsoft.Json.Linq;

namespace Android.Gms.Wallet
{
    public sealed class IsReadyToPayRequest : Java.Lang.Object
    {
        private IsReadyToPayRequest(JObject json)
        {
            Json = json;
        }

        internal JObject Json { get; }

        /// <summary>
        /// Text that is no JSON object throws.
        /// </summary>
        public static IsReadyToPayRequest FromJson(string json) => new IsReadyToPayRequest(JObject.Parse(json));
    }
}
