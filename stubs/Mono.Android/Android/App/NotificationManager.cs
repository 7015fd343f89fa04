// Stand-in for Mono.Android (Android.App.NotificationManager): the phone's status bar for the
// app. A notification is shown only while the app may notify (from Android 13: with the
// POST_NOTIFICATIONS permission) and, from Android 8, only on a channel the app created; otherwise
// it is dropped, as on a device. Posting under a shown id replaces that notification.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Service.Notification;

namespace Android.App
{
    public class NotificationManager : Java.Lang.Object
    {
        internal static readonly NotificationManager Instance = new NotificationManager();

        private readonly object _syncRoot = new object();
        private readonly Dictionary<string, NotificationChannel> _channels = new Dictionary<string, NotificationChannel>();
        private readonly List<StatusBarNotification> _active = new List<StatusBarNotification>();

        private NotificationManager()
        {
        }

        public static NotificationManager FromContext(Context context) => Instance;

        public bool AreNotificationsEnabled() => AndroidDevice.AreNotificationsEnabled();

        /// <summary>
        /// Creating a channel whose id exists leaves the existing one.
        /// </summary>
        public void CreateNotificationChannel(NotificationChannel channel)
        {
            lock (_syncRoot)
            {
                if (!_channels.ContainsKey(channel.Id))
                {
                    _channels.Add(channel.Id, channel);
                }
            }
        }

        public NotificationChannel GetNotificationChannel(string channelId)
        {
            lock (_syncRoot)
            {
                return _channels.TryGetValue(channelId, out var channel) ? channel : null;
            }
        }

        public void Notify(int id, Notification notification)
        {
            lock (_syncRoot)
            {
                if (!AreNotificationsEnabled())
                {
                    return;
                }

                if (Build.VERSION.SdkInt >= BuildVersionCodes.O &&
                    (notification.ChannelId == null || !_channels.ContainsKey(notification.ChannelId)))
                {
                    return;
                }

                _active.RemoveAll(n => n.Id == id);
                _active.Add(new StatusBarNotification(id, notification));
            }
        }

        public StatusBarNotification[] GetActiveNotifications()
        {
            lock (_syncRoot)
            {
                return _active.ToArray();
            }
        }

        internal void Tap(int id)
        {
            StatusBarNotification shown;
            lock (_syncRoot)
            {
                shown = _active.Single(n => n.Id == id);
                if (shown.Notification.AutoCancel)
                {
                    _active.Remove(shown);
                }
            }

            shown.Notification.ContentIntent?.Send();
        }

        internal void Clear()
        {
            lock (_syncRoot)
            {
                _channels.Clear();
                _active.Clear();
            }
        }
    }
}
