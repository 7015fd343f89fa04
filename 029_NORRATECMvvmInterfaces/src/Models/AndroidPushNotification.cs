using NORRATEC.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.Models
{
    /// <summary>
    /// A Firebase message with the channel and icon to show it under.
    /// </summary>
    public class AndroidPushNotification : IPushNotification
    {
        public AndroidPushNotification(object payload, string notificationChannelId, string notificationChannelName, int notificationImage)
        {
            Payload = payload;
            NotificationChannelId = notificationChannelId;
            NotificationChannelName = notificationChannelName;
            NotificationImage = notificationImage;
        }

        /// <summary>
        /// The Firebase RemoteMessage.
        /// </summary>
        public object Payload { get; }

        public string NotificationChannelId { get; }

        public string NotificationChannelName { get; }

        /// <summary>
        /// Android drawable resource id of the notification icon.
        /// </summary>
        public int NotificationImage { get; }
    }
}
