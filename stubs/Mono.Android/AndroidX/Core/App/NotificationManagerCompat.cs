// Stand-in for Xamarin.AndroidX.Core (AndroidX.Core.App.NotificationManagerCompat): whether the
// app may notify, on any Android version.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    public class NotificationManagerCompat : Java.Lang.Object
    {
        private NotificationManagerCompat()
        {
        }

        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();

        public bool AreNotificationsEnabled() => NotificationManager.Instance.AreNotificationsEnabled();
    }
}
