// Stand-in for Xamarin.GooglePlayServices.Wallet (Android.Gms.Wallet.PaymentsClient): Google Pay on
// the phone. This machine has no Google account with a card, so the user is not ready to pay and
// the payment sheet is closed unpaid, unless a test sets TestCardToken: then the user holds a card
// whose gateway token Google Pay hands out for every payment. A request Google Pay cannot serve (no
// card method, no gateway, no amount) fails.
using System.Linq;
using Android.App;
using Newtonsoft.Json.Linq;

namespace Android.Gms.Wallet
{
    public sealed class PaymentsClient : Java.Lang.Object
    {
        private static readonly object SyncRoot = new object();
        private static string _testCardToken;

        internal PaymentsClient(Activity activity, int environment)
        {
            Environment = environment;
        }

        /// <summary>
        /// Test side: the gateway token of the card the user holds (null: no card).
        /// </summary>
        public static string TestCardToken
        {
            get { lock (SyncRoot) return _testCardToken; }
            set { lock (SyncRoot) _testCardToken = value; }
        }

        public int Environment { get; }

        public System.Threading.Tasks.Task<Java.Lang.Boolean> IsReadyToPayAsync(IsReadyToPayRequest request)
        {
            var isReady = TestCardToken != null && CardMethod(request.Json) != null;
            return System.Threading.Tasks.Task.FromResult(new Java.Lang.Boolean(isReady));
        }

        public Tasks.Task LoadPaymentData(PaymentDataRequest request)
        {
            var cardMethod = CardMethod(request.Json);
            var tokenization = cardMethod?["tokenizationSpecification"];
            if (cardMethod == null ||
                (string)tokenization?["type"] != "PAYMENT_GATEWAY" ||
                string.IsNullOrEmpty((string)tokenization["parameters"]?["gateway"]) ||
                string.IsNullOrEmpty((string)request.Json["transactionInfo"]?["totalPrice"]))
            {
                return Tasks.Task.FromException(new Java.Lang.IllegalArgumentException("Google Pay cannot serve this payment data request."));
            }

            var token = TestCardToken;
            if (token == null)
            {
                return Tasks.Task.Canceled();
            }

            var paymentData = new JObject
            {
                ["apiVersion"] = request.Json["apiVersion"],
                ["apiVersionMinor"] = request.Json["apiVersionMinor"],
                ["paymentMethodData"] = new JObject
                {
                    ["type"] = "CARD",
                    ["tokenizationData"] = new JObject
                    {
                        ["type"] = "PAYMENT_GATEWAY",
                        ["token"] = token
                    }
                }
            };

            return Tasks.Task.FromResult(new PaymentData(paymentData.ToString()));
        }

        /// <summary>
        /// The request's CARD method with at least one auth method and card network, or null.
        /// </summary>
        private static JToken CardMethod(JObject request) =>
            (request["allowedPaymentMethods"] as JArray)?.FirstOrDefault(m =>
                (string)m["type"] == "CARD" &&
                m["parameters"]?["allowedAuthMethods"] is JArray authMethods && authMethods.Count > 0 &&
                m["parameters"]?["allowedCardNetworks"] is JArray networks && networks.Count > 0);
    }
}
