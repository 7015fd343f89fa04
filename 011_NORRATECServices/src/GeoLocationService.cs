/*
 * Tracks device position through a geolocator plugin and checks location permission through
 * Xamarin.Essentials, publishing results on two shared subjects: one carries positions, the other
 * carries availability and permission state. Each permission check pushes a fresh GeolocationInfo,
 * and the constructor reacts to it: when permission is granted it fetches a location, otherwise it
 * stops tracking, in both cases as fire-and-forget work on the main thread. Starting and stopping
 * are serialized by one semaphore and rechecked after waiting, and permission requests use a
 * second semaphore. A position read publishes the last known fix first and then a fresh one, and
 * it publishes null when permission is missing or tracking stops. Addresses and positions can also
 * be looked up through the plugin, the Forms maps geocoder or a web geocode request by postal
 * code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Flurl;
using Flurl.Http;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Services.Subjects;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public sealed class GeoLocationService : IGeoLocationService, IDisposable
    {
        /// <summary>
        /// Used both as the plugin's desired accuracy and as the minimum distance between listener
        /// updates, both in meters.
        /// </summary>
        private const double LocatorAccuracy = 1;

        private readonly CompositeDisposable _disposable;
        private readonly ISettingsManager _settingsManager;
        private readonly ILogger _logger;
        private readonly AsyncHelper _asyncHelper;
        private readonly IGeolocator _geolocator;
        private readonly PositionChangedSubject _positionChangedSubject;
        private readonly LocationPermissionGrantedSubject _locationPermissionGrantedSubject;
        private readonly INorratecDispatcher _dispatcher;
        private readonly SemaphoreSlim _trackingSemaphore;
        private readonly SemaphoreSlim _requestPermissionSemaphore;

        private bool _isDisposed;
        private IDisposable _permissionsTrackingSubscription;

        public bool IsTrackingDevicePosition => _geolocator.IsListening;

        public bool IsGeolocationAvailable => _geolocator.IsGeolocationAvailable;

        public bool IsGeolocationEnabled => _geolocator.IsGeolocationEnabled;

        public IObservable<GeolocationInfo> LocationPermissionGrantedObservable => _locationPermissionGrantedSubject;

        public IObservable<Position> PositionChangedObservable => _positionChangedSubject;

        public GeoLocationService(ISettingsManager settingsManager,
            ILogger logger,
            AsyncHelper asyncHelper,
            IGeolocator geolocator,
            PositionChangedSubject positionChangedSubject,
            LocationPermissionGrantedSubject locationPermissionGrantedSubject,
            INorratecDispatcher dispatcher)
        {
            _settingsManager = settingsManager;
            _logger = logger;
            _asyncHelper = asyncHelper;
            _positionChangedSubject = positionChangedSubject;
            _locationPermissionGrantedSubject = locationPermissionGrantedSubject;
            _dispatcher = dispatcher;

            _geolocator = geolocator;
            _geolocator.DesiredAccuracy = LocatorAccuracy;

            _trackingSemaphore = new SemaphoreSlim(initialCount: 1, maxCount: 1);
            _requestPermissionSemaphore = new SemaphoreSlim(initialCount: 1, maxCount: 1);

            // Holds both semaphores and the permission subscription that AsyncSubscribe adds
            // below, so Dispose releases all three together.
            _disposable = new CompositeDisposable
            {
                _trackingSemaphore,
                _requestPermissionSemaphore
            };

            // Every permission state published, including those from polling or from
            // GetCurrentLocationAsync's own check, lands here.
            _locationPermissionGrantedSubject
                .AsyncSubscribe(
                    geolocationInfo =>
                    {
                        if (geolocationInfo.IsGeolocationPermissionGranted)
                            _asyncHelper.FireTaskAndForget(GetCurrentLocationAsync, AsyncMode.MainThread);
                        else
                            _asyncHelper.FireTaskAndForget(StopTrackingPositionAsync, AsyncMode.MainThread);
                    },
                    _disposable);
        }

        public async Task<bool> StartTrackingPositionAsync()
        {
            // This unlocked check skips the wait when the geolocator is already listening. The
            // check is repeated under the semaphore because another caller may have started
            // listening while this one waited.
            if (_geolocator.IsListening)
                return false;

            await _trackingSemaphore.WaitAsync();

            try
            {
                if (_geolocator.IsListening ||
                    _locationPermissionGrantedSubject.Value.HasGeolocationPermissions == false)
                {
                    return false;
                }

                // Asks for updates at most once per second and after a LocatorAccuracy distance
                // change, without heading.
                var locationListeningStarted = await _geolocator.StartListeningAsync(
                    new TimeSpan(0, 0, 1),
                    LocatorAccuracy,
                    false,
                    null);

                // GetCurrentLocationAsync does not take the tracking semaphore, so calling it
                // while this method holds the semaphore does not block.
                if (locationListeningStarted)
                    await GetCurrentLocationAsync();

                // False also when the geolocator reports listening did not start.
                return locationListeningStarted;
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                // The exception is logged and rethrown; the finally block still releases the
                // semaphore.
                throw;
            }
            finally
            {
                _trackingSemaphore.SafeRelease();
            }
        }

        public async Task StopTrackingPositionAsync()
        {
            if (_geolocator.IsListening == false)
                return;

            await _trackingSemaphore.WaitAsync();
            try
            {
                if (_geolocator.IsListening == false)
                    return;

                // Subscribers get null before listening ends, marking that there is no tracked
                // position any more.
                _positionChangedSubject.OnNext(null);

                await _geolocator.StopListeningAsync();
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
            finally
            {
                _trackingSemaphore.SafeRelease();
            }
        }

        public IObservable<Position> ObserveCurrentLocation()
        {
            // The caller gets the subject at once, and values arrive as the background fetch
            // publishes them.
            _asyncHelper.FireTaskAndForget(GetCurrentLocationAsync, AsyncMode.MainThread);
            return _positionChangedSubject;
        }

        public async Task<Position> GetCurrentLocationAsync()
        {
            // This check also republishes GeolocationInfo on the permission subject as a side
            // effect.
            if (await HasGeolocationPermissionsAsync() == false)
            {
                _positionChangedSubject.OnNext(null);
                return null;
            }

            // The last known fix is published as is, before the slower fresh fix, so subscribers
            // get an early value.
            var lastKnownPosition = await _geolocator.GetLastKnownLocationAsync();
            _positionChangedSubject.OnNext(lastKnownPosition);

            // Waits up to one second with no cancellation and asks for heading.
            var position =
                await _geolocator.GetPositionAsync(
                    new TimeSpan(0, 0, 1), CancellationToken.None, true);

            _positionChangedSubject.OnNext(position);
            return position;
        }

        public async Task<IEnumerable<Plugin.Geolocator.Abstractions.Address>> GetAddressesForPositionAsync(Position position,
            string mapKey = null)
        {
            try
            {
                // mapKey is passed through unchanged and is null when the caller omits it.
                return await _geolocator.GetAddressesForPositionAsync(position, mapKey);
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
        }

        public async Task<IEnumerable<Position>> GetPositionForAddressAsync(string address)
        {
            try
            {
                Xamarin.Forms.Maps.Geocoder geoCoder = new Xamarin.Forms.Maps.Geocoder();

                var positions = await geoCoder.GetPositionsForAddressAsync(address);

                // Copies each geocoder result into the Position type this service returns; an
                // empty result gives an empty list.
                return new List<Position>(
                    positions.Select(
                        position => new Position { Longitude = position.Longitude, Latitude = position.Latitude }));
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
        }

        public async Task<Position> GetPositionFromPostCodeAsync(string postCode)
        {
            try
            {
                // The postal code goes in as the address and the key comes from settings;
                // NullValueHandling.Remove drops any parameter whose value is null. Only the first
                // result's lat and lng are read, and a response with no results throws, which is
                // logged and rethrown.
                var jsonResult = Newtonsoft.Json.Linq.JObject.Parse(await "https://maps.googleapis.com".AppendPathSegments("maps", "api", "geocode", "json").SetQueryParams(new { address = postCode, sensor = false, key = _settingsManager.GoogleAppKey}, Flurl.NullValueHandling.Remove).GetStringAsync());
                return new Position
                {
                    Latitude = (double)jsonResult["results"][0]["geometry"]["location"]["lat"],
                    Longitude = (double)jsonResult["results"][0]["geometry"]["location"]["lng"],
                };
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
        }

        public async Task<bool> HasGeolocationPermissionsAsync()
        {
            var geolocationInfo = await GetGeolocationInfoAsync();
            return geolocationInfo.HasGeolocationPermissions;
        }

        public void StartObserveLocationPermissions()
        {
            if (_permissionsTrackingSubscription != null)
                return;

            // Polls every second until StopObserveLocationPermissions runs, and each tick
            // republishes GeolocationInfo. Because the field is non-null while polling, repeat
            // calls do nothing.
            _permissionsTrackingSubscription = Observable
                .Interval(TimeSpan.FromSeconds(1))
                .SubscribeTask(
                    (_, _) => GetGeolocationInfoAsync());
        }

        public void StopObserveLocationPermissions()
        {
            _permissionsTrackingSubscription?.Dispose();
            _permissionsTrackingSubscription = null;
        }

        public IObservable<GeolocationInfo> ObserveLocationPermissions()
        {
            StartObserveLocationPermissions();

            return LocationPermissionGrantedObservable;
        }

        public async Task<bool> RequestForLocationPermissionAsync()
        {
            // Permission requests run one at a time; a second caller waits, then checks the status
            // again.
            await _requestPermissionSemaphore.WaitAsync();

            try
            {
                var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
                
                switch (status)
                {
                    case PermissionStatus.Granted:
                        return true;
                        
                    case PermissionStatus.Denied when Device.RuntimePlatform == Device.iOS:
                        // iOS does not allow repeated rejections. Even if we call the method again, the permission 
                        // request will not be raised, so we return false
                        // https://developer.xamarin.com/guides/xamarin-forms/troubleshooting/known-issues/ios-geolocation/
                        return false;
                        
                    default:
                        // When the platform says a rationale should be shown, this returns false
                        // without prompting.
                        if (Permissions.ShouldShowRationale<Permissions.LocationWhenInUse>())
                            return false;

                        // The prompt runs on the main thread through the dispatcher; any status
                        // other than Granted gives false.
                        status = await _dispatcher.InvokeOnMainThreadAsync(Permissions.RequestAsync<Permissions.LocationWhenInUse>);
                        return status == PermissionStatus.Granted;
                }
            }
            catch (Exception ex)
            {
                // Unlike the tracking methods, errors here are logged and turned into false
                // instead of being rethrown.
                _logger.Log(ex);
                return false;
            }
            finally
            {
                _requestPermissionSemaphore.SafeRelease();
            }
        }

        /// <summary>
        /// Only the when-in-use location permission is checked, and every call publishes its result
        /// on the shared subject.
        /// </summary>
        private async Task<GeolocationInfo> GetGeolocationInfoAsync()
        {
            var permissionStatus = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            
            var geolocationInfo = new GeolocationInfo(
                IsGeolocationAvailable,
                IsGeolocationEnabled,
                permissionStatus == PermissionStatus.Granted);

            _locationPermissionGrantedSubject.OnNext(geolocationInfo);
            return geolocationInfo;
        }

        private void Dispose(bool disposing)
        {
            // A repeat Dispose does nothing. The polling subscription is disposed separately
            // because it is not part of the composite.
            if (_isDisposed)
                return;

            if (disposing)
            {
                _disposable.Dispose();
                _permissionsTrackingSubscription?.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose() => Dispose(true);
    }
}
