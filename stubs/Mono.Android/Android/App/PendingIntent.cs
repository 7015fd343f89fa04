// Stand-in for Mono.Android (Android.App.PendingIntent): an intent the system sends later on the
// app's behalf (a notification tap). From Android 12 its mutability must be stated.
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class PendingIntent : Java.Lang.Object
    {
        private readonly Intent _intent;

        private PendingIntent(Intent intent)
        {
            _intent = intent;
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S &&
                (flags & (PendingIntentFlags.Immutable | PendingIntentFlags.Mutable)) == 0)
            {
                throw new Java.Lang.IllegalArgumentException(
                    "Targeting S+ requires that one of FLAG_IMMUTABLE or FLAG_MUTABLE be specified when creating a PendingIntent.");
            }

            return new PendingIntent(new Intent(intent));
        }

        public void Send() => ActivityThread.StartActivity(Application.Context, _intent, -1, fromSystem: true);
    }
}
