// Stand-in for Mono.Android (Android.App.Notification): a notification as built, what the status
// bar shows and what a tap sends.
namespace Android.App
{
    /// <summary>
    /// Holds the values NotificationCompat.Builder passes in, behind get-only properties.
    /// </summary>
    public class Notification : Java.Lang.Object
    {
        internal Notification(string channelId, string contentTitle, string contentText, int smallIcon,
            int priority, int visibility, bool autoCancel, PendingIntent contentIntent)
        {
            ChannelId = channelId;
            ContentTitle = contentTitle;
            ContentText = contentText;
            SmallIcon = smallIcon;
            Priority = priority;
            Visibility = visibility;
            AutoCancel = autoCancel;
            ContentIntent = contentIntent;
        }

        public string ChannelId { get; }

        public string ContentTitle { get; }

        public string ContentText { get; }

        public int SmallIcon { get; }

        public int Priority { get; }

        public int Visibility { get; }

        public bool AutoCancel { get; }

        public PendingIntent ContentIntent { get; }
    }
}
