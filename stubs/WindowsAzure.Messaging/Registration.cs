// Stand-in for Xamarin.Azure.NotificationHubs.Android (WindowsAzure.Messaging.Registration): a
// device's registration with a hub: its PNS handle and tags.
using System.Collections.Generic;

namespace WindowsAzure.Messaging
{
    public class Registration : Java.Lang.Object
    {
        internal Registration(string pnsHandle, IReadOnlyList<string> tags)
        {
            PNSHandle = pnsHandle;
            Tags = tags;
        }

        public string PNSHandle { get; }

        public IReadOnlyList<string> Tags { get; }
    }
}
