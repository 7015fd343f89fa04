// Stand-in for Xamarin.GooglePlayServices.Wallet (Android.Gms.Wallet.AutoResolveHelper): shows what
// a Play services task needs (here the payment sheet) and hands its outcome to the activity's
// OnActivityResult under the request code: Ok with the payment data, Canceled when the user closed
// it, or ResultError (1) when it failed.
using Android.App;
using Android.Content;

namespace Android.Gms.Wallet
{
    public static class AutoResolveHelper
    {
        public const int ResultError = 1;

        public static void ResolveTask(Tasks.Task task, Activity activity, int requestCode)
        {
            var instrumentation = new Instrumentation();
            if (task.IsSuccessful)
            {
                var data = new Intent();
                data.PutExtra(PaymentData.ExtraName, ((PaymentData)task.Result).ToJson());
                instrumentation.CallActivityOnActivityResult(activity, requestCode, Result.Ok, data);
            }
            else
            {
                instrumentation.CallActivityOnActivityResult(activity, requestCode, task.IsCanceled ? Result.Canceled : (Result)ResultError, null);
            }
        }
    }
}
