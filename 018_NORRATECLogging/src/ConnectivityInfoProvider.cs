/*
 * Describes the network for a logged error: GetInfo reads the current access level and picks one
 * connection profile, both as text, on each call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORRATEC.Logging.Abstractions;
using Xamarin.Essentials;

namespace NORRATEC.Logging
{
    public class ConnectivityInfoProvider : IConnectivityInfoProvider
    {
        public IDictionary<string, string> GetInfo()
        {
            return new Dictionary<string, string>
            {
                { "ConnectionType", Connectivity.NetworkAccess.ToString() },
                { "ConnectionProfile", GetConnectionProfile() }
            };
        }

        private static string GetConnectionProfile()
        {
            // A null or empty profile list gives Unknown; otherwise the profile with the highest
            // enum value is named through the table built once below.
            return !Connectivity.ConnectionProfiles?.Any() ?? true
                ? "Unknown"
                : ConnectionProfiles[Connectivity.ConnectionProfiles.Max()];
        }

        private static Dictionary<ConnectionProfile, string> ConnectionProfiles { get; } =
            Enum
            .GetValues(typeof(ConnectionProfile))
            .Cast<ConnectionProfile>()
            .ToDictionary(x => x, x => Enum.GetName(typeof(ConnectionProfile), x));
    }
}
