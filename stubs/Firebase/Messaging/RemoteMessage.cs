// Stand-in for Xamarin.Firebase.Messaging (Firebase.Messaging.RemoteMessage): a push message as FCM
// delivers it: its data, and its notification block when the sender gave one. The host creates the
// messages that arrive.
using System.Collections.Generic;

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        private readonly Notification _notification;

        public RemoteMessage(IDictionary<string, string> data, Notification notification = null)
        {
            Data = new Dictionary<string, string>(data ?? new Dictionary<string, string>());
            _notification = notification;
        }

        public IDictionary<string, string> Data { get; }

        public Notification GetNotification() => _notification;

        public class Notification : Java.Lang.Object
        {
            public Notification(string title, string body)
            {
                Title = title;
                Body = body;
            }

            public string Title { get; }

            public string Body { get; }
        }
    }
}
