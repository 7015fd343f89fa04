// Stand-in for Xamarin.GooglePlayServices.Wallet (Android.Gms.Wallet.WalletClass): the entry to
// Google Pay: a payments client for an activity, in the environment the options name.
using Android.App;

namespace Android.Gms.Wallet
{
    public static class WalletClass
    {
        public static PaymentsClient GetPaymentsClient(Activity activity, WalletOptions options) =>
            new PaymentsClient(activity, options.Environment);

        public sealed class WalletOptions : Java.Lang.Object
        {
            private WalletOptions(int environment)
            {
                Environment = environment;
            }

            public int Environment { get; }

            public sealed class Builder : Java.Lang.Object
            {
                private int _environment = WalletConstants.EnvironmentProduction;

                public Builder SetEnvironment(int environment)
                {
                    _environment = environment;
                    return this;
                }

                public WalletOptions Build() => new WalletOptions(_environment);
            }
        }
    }
}
