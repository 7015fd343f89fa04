using Android.Gms.Wallet;
using Xamarin.Essentials;

namespace NORRATEC.Android.Shared.Helpers
{
    public static class GoogleWalletHelper
    {
        /// <summary>
        /// A Google Pay client on the current activity, in the test or the production environment.
        /// </summary>
        public static PaymentsClient GetPaymentClient(bool isTestModeEnabled)
        {
            var walletOptions = new WalletClass.WalletOptions.Builder()
                .SetEnvironment(isTestModeEnabled ? WalletConstants.EnvironmentTest : WalletConstants.EnvironmentProduction)
                .Build();

            return WalletClass.GetPaymentsClient(Platform.CurrentActivity, walletOptions);
        }
    }
}
