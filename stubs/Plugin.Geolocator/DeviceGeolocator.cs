// Stand-in for Plugin.Geolocator (GeolocatorImplementation): the device's location service. This
// machine has no GPS: it has no fix until the host or a test sets one with SetDevicePosition, and
// reverse geocoding knows only the addresses put in KnownAddresses. While listening, every new fix
// is reported through PositionChanged.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Plugin.Geolocator.Abstractions;

namespace Plugin.Geolocator
{
    public class DeviceGeolocator : IGeolocator
    {
        /// <summary>
        /// Addresses within this distance of a position are its reverse-geocoding answer.
        /// </summary>
        private const double AddressRadiusMeters = 100;

        private readonly object _syncRoot = new object();
        private Position _devicePosition;

        public event EventHandler<PositionEventArgs> PositionChanged;

        public double DesiredAccuracy { get; set; } = 100;

        public bool IsListening { get; private set; }

        /// <summary>
        /// Whether the device has location hardware; the host or a test may turn it off.
        /// </summary>
        public bool IsGeolocationAvailable { get; set; } = true;

        /// <summary>
        /// Whether location is switched on in the device settings.
        /// </summary>
        public bool IsGeolocationEnabled { get; set; } = true;

        /// <summary>
        /// The addresses this device can name, for reverse geocoding.
        /// </summary>
        public IList<Address> KnownAddresses { get; } = new List<Address>();

        /// <summary>
        /// Host/test side: the device's new fix (null: no fix). A listening geolocator reports it.
        /// </summary>
        public void SetDevicePosition(Position position)
        {
            bool report;
            lock (_syncRoot)
            {
                _devicePosition = position;
                report = IsListening && position != null;
            }

            if (report)
            {
                PositionChanged?.Invoke(this, new PositionEventArgs(Copy(position)));
            }
        }

        public Task<bool> StartListeningAsync(TimeSpan minimumTime, double minimumDistance, bool includeHeading = false, ListenerSettings listenerSettings = null)
        {
            lock (_syncRoot)
            {
                if (IsListening)
                {
                    throw new InvalidOperationException("This Geolocator is already listening");
                }

                IsListening = IsGeolocationAvailable && IsGeolocationEnabled;
                return Task.FromResult(IsListening);
            }
        }

        public Task<bool> StopListeningAsync()
        {
            lock (_syncRoot)
            {
                IsListening = false;
            }

            return Task.FromResult(true);
        }

        public Task<Position> GetLastKnownLocationAsync()
        {
            lock (_syncRoot)
            {
                return Task.FromResult(Copy(_devicePosition));
            }
        }

        /// <summary>
        /// The current fix, or null when location is off or the device has none.
        /// </summary>
        public Task<Position> GetPositionAsync(TimeSpan? timeout = null, CancellationToken? token = null, bool includeHeading = false)
        {
            token?.ThrowIfCancellationRequested();
            lock (_syncRoot)
            {
                return Task.FromResult(IsGeolocationAvailable && IsGeolocationEnabled ? Copy(_devicePosition) : null);
            }
        }

        public Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null)
        {
            if (position == null)
            {
                throw new ArgumentNullException(nameof(position));
            }

            lock (_syncRoot)
            {
                IEnumerable<Address> addresses = KnownAddresses
                    .Select(address => (address, distance: DistanceMeters(position, address.Latitude, address.Longitude)))
                    .Where(x => x.distance <= AddressRadiusMeters)
                    .OrderBy(x => x.distance)
                    .Select(x => x.address)
                    .ToList();
                return Task.FromResult(addresses);
            }
        }

        private static Position Copy(Position position) =>
            position == null ? null : new Position { Latitude = position.Latitude, Longitude = position.Longitude };

        /// <summary>
        /// Great-circle distance (haversine) on a sphere of the Earth's mean radius.
        /// </summary>
        private static double DistanceMeters(Position from, double latitude, double longitude)
        {
            const double earthRadiusMeters = 6371000;
            double ToRadians(double degrees) => degrees * Math.PI / 180;
            var dLat = ToRadians(latitude - from.Latitude);
            var dLon = ToRadians(longitude - from.Longitude);
            var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2)
                    + Math.Cos(ToRadians(from.Latitude)) * Math.Cos(ToRadians(latitude)) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
            return 2 * earthRadiusMeters * Math.Asin(Math.Min(1, Math.Sqrt(a)));
        }
    }
}
