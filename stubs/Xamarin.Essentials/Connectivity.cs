// Stand-in for Xamarin.Essentials.Connectivity: the device's network state. There is no device
// here, so the state is held in memory; it starts as Internet over Ethernet (the machine's own
// network) and the host or a test changes it with SetNetworkAccess, which raises ConnectivityChanged.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Xamarin.Essentials
{
    public static class Connectivity
    {
        private static readonly object SyncRoot = new object();
        private static NetworkAccess _networkAccess = NetworkAccess.Internet;
        private static IReadOnlyList<ConnectionProfile> _connectionProfiles = new[] { ConnectionProfile.Ethernet };

        public static NetworkAccess NetworkAccess
        {
            get { lock (SyncRoot) return _networkAccess; }
        }

        public static IEnumerable<ConnectionProfile> ConnectionProfiles
        {
            get { lock (SyncRoot) return _connectionProfiles; }
        }

        public static event EventHandler<ConnectivityChangedEventArgs> ConnectivityChanged;

        /// <summary>
        /// Host/test side of the stand-in: sets the network state and raises ConnectivityChanged
        /// when it differs from the current one.
        /// </summary>
        public static void SetNetworkAccess(NetworkAccess access, params ConnectionProfile[] profiles)
        {
            ConnectivityChangedEventArgs args;
            lock (SyncRoot)
            {
                var newProfiles = (profiles ?? Array.Empty<ConnectionProfile>()).ToArray();
                if (access == _networkAccess && newProfiles.SequenceEqual(_connectionProfiles))
                    return;

                _networkAccess = access;
                _connectionProfiles = newProfiles;
                args = new ConnectivityChangedEventArgs(access, newProfiles);
            }

            ConnectivityChanged?.Invoke(null, args);
        }
    }
}
