/*
 * Location access through Plugin.Geolocator Position values: one-off lookups, continuous tracking,
 * geocoding between addresses, postcodes and positions, and permission checks and requests.
 * Tracking and permission watching each have a start and stop pair, and their results arrive
 * through IObservable streams rather than return values.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;
using Plugin.Geolocator.Abstractions;

namespace NORRATEC.Interfaces
{
    public interface IGeoLocationService
    {
        bool IsTrackingDevicePosition { get; }
        bool IsGeolocationAvailable { get; }
        bool IsGeolocationEnabled { get; }

        IObservable<GeolocationInfo> LocationPermissionGrantedObservable { get; }

        IObservable<Position> PositionChangedObservable { get; }
        Task<bool> StartTrackingPositionAsync();
        Task StopTrackingPositionAsync();

        IObservable<Position> ObserveCurrentLocation();
        Task<Position> GetCurrentLocationAsync();
        /// <summary>
        /// mapKey is optional and defaults to null when omitted.
        /// </summary>
        Task<IEnumerable<Address>> GetAddressesForPositionAsync(Position position, string mapKey = null);
        /// <summary>
        /// The result is a sequence, so one address can yield several positions, or none.
        /// </summary>
        Task<IEnumerable<Position>> GetPositionForAddressAsync(string address);

        Task<Position> GetPositionFromPostCodeAsync(string postCode);

        Task<bool> HasGeolocationPermissionsAsync();

        void StartObserveLocationPermissions();
        void StopObserveLocationPermissions();
        IObservable<GeolocationInfo> ObserveLocationPermissions();
        Task<bool> RequestForLocationPermissionAsync();
    }
}
