/*
 * Runs Google Pay payments and readiness checks. PayAsync starts a dedicated activity with the
 * payment request JSON and awaits a completion source that the activity finishes with the payment
 * data JSON. It then pulls the tokenization token out of that JSON. CanMakePaymentsAsync asks the
 * wallet payments client whether the configured request can be paid.
 */
using System.Threading.Tasks;
using ApiService.DTO.CreditCard.GooglePay;
using Android.Gms.Wallet;
using NORRATEC.Android.Shared.Helpers;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Extensions;
using NORRATEC.Interfaces;
using Newtonsoft.Json;
using Plugin.CurrentActivity;
using Xamarin.Essentials;

namespace NORRATEC.Android.Shared.Services
{
    public sealed class GooglePayService : IGooglePayService
    {
        private readonly IGooglePayConfiguration _googlePayConfiguration;

        public GooglePayService()
        {
            _googlePayConfiguration = Fundamentals.ServiceProvider.ResolveService<IGooglePayConfiguration>();
        }

        public async Task<GooglePayToken> PayAsync(decimal totalToPay)
        {
            var paymentInfoJson = await AuthorizePaymentAsync(totalToPay);

            return GetGooglePayToken(paymentInfoJson);
        }

        public async Task<bool> CanMakePaymentsAsync()
        {
            using var paymentsClient = GoogleWalletHelper.GetPaymentClient(_googlePayConfiguration.IsTestModeEnabled);
            using var request = GooglePaymentRequestHelper.GetReadyToPayRequest(_googlePayConfiguration);

            using var isReadyToPayTask =
                await paymentsClient.IsReadyToPayAsync(IsReadyToPayRequest.FromJson(request.ToString()));

            // The awaited result is a Java Boolean, unwrapped here to a .NET bool.
            var isReadyToPay = isReadyToPayTask.BooleanValue();

            return isReadyToPay;
        }

        private async Task<string> AuthorizePaymentAsync(decimal totalToPay)
        {
            // The activity completes this source with the payment JSON. It is stored in a static
            // field, so a second payment started before the first finishes replaces it; the first
            // one's await is cancelled then rather than left waiting.
            var taskCompletionSource = new TaskCompletionSource<string>();
            GooglePayActivity.OnPaymentDataLoadedTaskCompletionSource?.TrySetCanceled();
            GooglePayActivity.OnPaymentDataLoadedTaskCompletionSource = taskCompletionSource;

            using var intent = new global::Android.Content.Intent(Platform.CurrentActivity, typeof(GooglePayActivity));
            using var paymentDataRequest = GooglePaymentRequestHelper.GetPaymentDataRequest(totalToPay, _googlePayConfiguration);

            intent.PutExtra("paymentDataRequestJson", paymentDataRequest.ToString());
            intent.PutExtra("isTestModeEnabled", _googlePayConfiguration.IsTestModeEnabled);

            Platform.CurrentActivity.StartActivityForResult(intent, 991);

            // Throws if the source is cancelled, including by a newer payment as described above,
            // or faulted, so no token is read then.
            var paymentInfoJson = await taskCompletionSource.Task;

            return paymentInfoJson;
        }

        private static GooglePayToken GetGooglePayToken(string paymentInfoJson)
        {
            // The token value is itself a JSON string; ToString on that string value returns its
            // unquoted text, which is then deserialized.
            var tokenJToken = Newtonsoft.Json.Linq.JObject.Parse(paymentInfoJson)
                .SelectToken("paymentMethodData.tokenizationData.token");

            // Payment JSON without this path, for example one lacking tokenizationData, is
            // rejected here; malformed JSON already throws in Parse.
            if (tokenJToken is null)
            {
                throw new System.NullReferenceException("GooglePay token is null");
            }

            var googlePayPaymentData = JsonConvert.DeserializeObject<GooglePayPaymentData>(tokenJToken.ToString());

            return new GooglePayToken(googlePayPaymentData);
        }
    }
}
