// Stand-in for Xamarin.Azure.NotificationHubs.Android (WindowsAzure.Messaging.NotificationHub):
// the client of an Azure notification hub. The hub service is not reachable from here, so its
// registrations are kept in this process, per hub (path and connection string), for the host to
// read: registering adds one for the device's PNS handle with its tags, unregistering all removes
// every one of that handle.
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace WindowsAzure.Messaging
{
    public class NotificationHub : Java.Lang.Object
    {
        private static readonly Dictionary<(string, string), List<Registration>> Hubs = new Dictionary<(string, string), List<Registration>>();

        private readonly (string Path, string ConnectionString) _hub;

        public NotificationHub(string notificationHubPath, string connectionString, Context context)
        {
            _hub = (notificationHubPath, connectionString);
        }

        /// <summary>
        /// The registrations the hub holds.
        /// </summary>
        public static IReadOnlyList<Registration> GetRegistrations(string notificationHubPath, string connectionString)
        {
            lock (Hubs)
            {
                return Hubs.TryGetValue((notificationHubPath, connectionString), out var registrations)
                    ? registrations.ToList()
                    : new List<Registration>();
            }
        }

        public Registration Register(string pnsHandle, params string[] tags)
        {
            var registration = new Registration(pnsHandle, tags ?? new string[0]);
            lock (Hubs)
            {
                if (!Hubs.TryGetValue(_hub, out var registrations))
                {
                    Hubs[_hub] = registrations = new List<Registration>();
                }

                registrations.Add(registration);
            }

            return registration;
        }

        public void UnregisterAll(string pnsHandle)
        {
            lock (Hubs)
            {
                if (Hubs.TryGetValue(_hub, out var registrations))
                {
                    registrations.RemoveAll(r => r.PNSHandle == pnsHandle);
                }
            }
        }
    }
}
