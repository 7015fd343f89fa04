// Stand-in for Xamarin.GooglePlayServices.Wallet (Android.Gms.Wallet.WalletConstants): the Google
// Pay environments.
namespace Android.Gms.Wallet
{
    public static class WalletConstants
    {
        public const int EnvironmentProduction = 1;
        public const int EnvironmentTest = 3;
    }
}
