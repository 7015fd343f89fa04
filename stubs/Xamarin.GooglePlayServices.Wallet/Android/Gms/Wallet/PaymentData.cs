// Stand-in for Xamarin.GooglePlayServices.Wallet (Android.Gms.Wallet.PaymentData): what the
// Google Pay sheet returns for a payment, carried in the result intent.
using Android.Content;

namespace Android.Gms.Wallet
{
    public sealed class PaymentData : Java.Lang.Object
    {
        internal const string ExtraName = "com.google.android.gms.wallet.PaymentData";

        private readonly string _json;

        internal PaymentData(string json)
        {
            _json = json;
        }

        /// <summary>
        /// Null when the intent carries none.
        /// </summary>
        public static PaymentData GetFromIntent(Intent data)
        {
            var json = data?.GetStringExtra(ExtraName);
            return json == null ? null : new PaymentData(json);
        }

        public string ToJson() => _json;
    }
}
