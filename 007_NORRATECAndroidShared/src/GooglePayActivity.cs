/*
 * Runs one Google Pay payment-data request in its own activity and hands the result back through a
 * static task source. A caller sets OnPaymentDataLoadedTaskCompletionSource, then starts the
 * activity with the request JSON and a test-mode flag as intent extras. OnCreate opens the Google
 * Pay sheet, and OnActivityResult completes the task with the returned payment JSON, or with null
 * on cancel, failure or missing extras, before finishing.
 */
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.Gms.Wallet;
using Android.OS;
using AndroidX.Fragment.App;
using NORRATEC.Android.Shared.Helpers;
using Xamarin.Essentials;
using Android.Content;

namespace NORRATEC.Android.Shared
{
    [Activity(
        Theme = "@style/GooglePayActivityTheme",
        ScreenOrientation = ScreenOrientation.Locked,
        MainLauncher = false)]
    public class GooglePayActivity : FragmentActivity
    {
        /// <summary>
        /// Must be set before the activity starts, because CloseActivity completes it; TrySetResult
        /// leaves an already completed source unchanged.
        /// </summary>
        public static TaskCompletionSource<string> OnPaymentDataLoadedTaskCompletionSource { get; set; }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            var paymentDataRequestJson = Intent?.GetStringExtra("paymentDataRequestJson");
            var isTestModeEnabled = Intent?.GetBooleanExtra("isTestModeEnabled", false);
            // isTestModeEnabled is a bool? only because of the null-conditional: GetBooleanExtra
            // falls back to false, so it is null only when Intent is null.
            if (paymentDataRequestJson == null || isTestModeEnabled == null)
            {
                CloseActivity();
            }
            else
            {
                OpenGooglePay(paymentDataRequestJson, isTestModeEnabled.Value);
            }
        }

        protected override void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);

            // Must equal the code OpenGooglePay passes to ResolveTask; any other request code, or
            // a result other than Ok, ends in CloseActivity with null.
            const int LOAD_PAYMENT_DATA_REQUEST_CODE = 991;
            if (requestCode == LOAD_PAYMENT_DATA_REQUEST_CODE)
            {
                if (resultCode == Result.Ok)
                {
                    var paymentData = PaymentData.GetFromIntent(data);
                    var json = paymentData.ToJson();
                    CloseActivity(paymentInfo: json);
                    return;
                }
            }

            CloseActivity();
        }

        private void OpenGooglePay(string payRequest, bool isTestModeEnabled)
        {
            const int LOAD_PAYMENT_DATA_REQUEST_CODE = 991;

            var paymentsClient = GoogleWalletHelper.GetPaymentClient(isTestModeEnabled);
            var paymentDataRequest = PaymentDataRequest.FromJson(payRequest);
            AutoResolveHelper.ResolveTask(paymentsClient.LoadPaymentData(paymentDataRequest), Platform.CurrentActivity, LOAD_PAYMENT_DATA_REQUEST_CODE);
        }

        private void CloseActivity(string paymentInfo = null)
        {
            OnPaymentDataLoadedTaskCompletionSource.TrySetResult(paymentInfo);
            Finish();
        }
    }
}
