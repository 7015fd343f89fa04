// Stand-in for Mono.Android (Android.App.PendingIntent): an intent the system sends later on the
// app's behalf (a notification tap). From Android 12 its mutability must be stated. As on a
// device, asking again with the same request code and target gives the pending intent already
// made, with its old extras unless UpdateCurrent puts the new ones on it; a one-shot one is gone
// once sent.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Android.App
{
    public class PendingIntent : Java.Lang.Object
    {
        private static readonly Dictionary<(int, System.Type, string, string), PendingIntent> Made =
            new Dictionary<(int, System.Type, string, string), PendingIntent>();

        private readonly (int, System.Type, string, string) _key;
        private readonly PendingIntentFlags _flags;
        private Intent _intent;

        private PendingIntent((int, System.Type, string, string) key, Intent intent, PendingIntentFlags flags)
        {
            _key = key;
            _intent = intent;
            _flags = flags;
        }

        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags)
        {
            if (Build.VERSION.SdkInt >= BuildVersionCodes.S &&
                (flags & (PendingIntentFlags.Immutable | PendingIntentFlags.Mutable)) == 0)
            {
                throw new Java.Lang.IllegalArgumentException(
                    "Targeting S+ requires that one of FLAG_IMMUTABLE or FLAG_MUTABLE be specified when creating a PendingIntent.");
            }

            var key = (requestCode, intent.ActivityType, intent.Action, intent.Data?.ToString());
            lock (Made)
            {
                if (Made.TryGetValue(key, out var made))
                {
                    if ((flags & PendingIntentFlags.UpdateCurrent) != 0)
                    {
                        made._intent = new Intent(intent);
                    }

                    return made;
                }

                return Made[key] = new PendingIntent(key, new Intent(intent), flags);
            }
        }

        public void Send()
        {
            if ((_flags & PendingIntentFlags.OneShot) != 0)
            {
                lock (Made)
                {
                    Made.Remove(_key);
                }
            }

            ActivityThread.StartActivity(Application.Context, _intent, -1, fromSystem: true);
        }

        internal static void Clear()
        {
            lock (Made)
            {
                Made.Clear();
            }
        }
    }
}
