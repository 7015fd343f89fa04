// Stand-in for Xamarin.AndroidX.Core (AndroidX.Core.App.NotificationCompat): builds a platform
// notification.
using Android.App;
using Android.Content;

namespace AndroidX.Core.App
{
    /// <summary>
    /// Builder stores each setting, and Build passes them all to a new Notification; any value left
    /// unset stays null, zero or false.
    /// </summary>
    public static class NotificationCompat
    {
        public const int PriorityDefault = 0;
        public const int VisibilityPublic = 1;

        public class Builder : Java.Lang.Object
        {
            private string _channelId;
            private string _contentTitle;
            private string _contentText;
            private int _smallIcon;
            private int _priority;
            private int _visibility;
            private bool _autoCancel;
            private PendingIntent _contentIntent;

            /// <summary>
            /// This stub ignores the context.
            /// </summary>
            public Builder(Context context)
            {
            }

            public Builder SetContentTitle(string title)
            {
                _contentTitle = title;
                return this;
            }

            public Builder SetChannelId(string channelId)
            {
                _channelId = channelId;
                return this;
            }

            public Builder SetSmallIcon(int icon)
            {
                _smallIcon = icon;
                return this;
            }

            public Builder SetContentText(string text)
            {
                _contentText = text;
                return this;
            }

            public Builder SetPriority(int priority)
            {
                _priority = priority;
                return this;
            }

            public Builder SetAutoCancel(bool autoCancel)
            {
                _autoCancel = autoCancel;
                return this;
            }

            public Builder SetVisibility(int visibility)
            {
                _visibility = visibility;
                return this;
            }

            public Builder SetContentIntent(PendingIntent intent)
            {
                _contentIntent = intent;
                return this;
            }

            public Notification Build() =>
                new Notification(_channelId, _contentTitle, _contentText, _smallIcon, _priority, _visibility, _autoCancel, _contentIntent);
        }
    }
}
