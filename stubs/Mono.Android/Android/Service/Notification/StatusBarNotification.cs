// Stand-in for Mono.Android (Android.Service.Notification.StatusBarNotification): a notification
// shown in the status bar, with the id it was posted under.
namespace Android.Service.Notification
{
    public class StatusBarNotification : Java.Lang.Object
    {
        internal StatusBarNotification(int id, Android.App.Notification notification)
        {
            Id = id;
            Notification = notification;
        }

        public int Id { get; }

        public Android.App.Notification Notification { get; }
    }
}
