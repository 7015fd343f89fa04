/*
 * Loads locations and their opening hours from the location service and keeps them in the cache
 * service so later calls can be answered without a server request. For a location request, a
 * cached list of T is returned when one exists. Otherwise the list is fetched, added to the cache,
 * and then enriched with distance and image, each updated location being written back to the
 * cache. Opening hours are cached with the date and duration they were asked for, and a cache
 * lookup matches on location, date and duration. Setting forceUpdate first deletes every cached
 * entry of the type, then fetches again.
 */
using ApiService.Interfaces;
using Plugin.Geolocator.Abstractions;
using NORRATEC.Interfaces;
using BusinessLogic.Interfaces;
using ApiService.Common.DTO;
using LocalStorageService.DTO.Location;
using ApiService.DTO.Enums;
using CacheService.Abstraction;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Runtime.CompilerServices;
using ApiService.Interfaces.Models;
using NORRATEC.Extensions;
using ApiService.DTO.Location;
using System.Threading.Tasks;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using NORRATEC.Logging.Abstractions;
using System.Collections;
using ApiService.Core.DTO;

namespace BusinessLogic.Services
{
    public class LocationsBusinessLogicService : ILocationsBusinessLogicService
    {
        private readonly ILocationService _locationService;
        private readonly IGeoLocationService _geoLocationService;
        private readonly IImageService _imageService;
        private readonly ILogger _logger;
        private readonly ICacheService _cacheService;

        public LocationsBusinessLogicService(
            ILocationService locationService,
            IGeoLocationService geoLocationService,
            IImageService imageService,
            ILogger logger,
            ICacheService cacheService)
        {
            _locationService = locationService;
            _geoLocationService = geoLocationService;
            _imageService = imageService;
            _logger = logger;
            _cacheService = cacheService;
        }

        /// <summary>
        /// Enrichment runs only on a fetch, so on a cache hit includeImage has no effect and
        /// distances keep the values they were cached with.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<T>>> GetAllLocationsAsync<T>(CancellationToken cancellationToken, bool includeImage = false, bool forceUpdate = false)
            where T : CacheableLocalOnlineOrderingLocationModel
        {
            // On a service exception the code and exception are passed on and nothing is cached. A
            // null response gives an empty list with the server's response code.
            async Task<ServiceResult<IEnumerable<TLocal>>> GetLocationsFromServerAsync<TLocal>()
              where TLocal : CacheableLocalOnlineOrderingLocationModel
            {
                var serverLocationsResult = await _locationService.GetLocationsAsync(cancellationToken);

                if (serverLocationsResult.Exception != null)
                {
                    return new ServiceResult<IEnumerable<TLocal>>(serverLocationsResult.ResponseCode, serverLocationsResult.Exception);
                }

                var serverLocations = serverLocationsResult.Response;

                if (serverLocations == null) return new ServiceResult<IEnumerable<TLocal>>(Enumerable.Empty<TLocal>(), serverLocationsResult.ResponseCode);

                // Each server item is wrapped in the base model and then passed to a constructor
                // of TLocal taking that model; Activator throws if TLocal has no such constructor.
                var localOnlineOrderingLocationModel = serverLocations
                   .Select(x => new CacheableLocalOnlineOrderingLocationModel(x))
                   .Select(x => (TLocal)Activator.CreateInstance(typeof(TLocal), x)).ToList();

                // The list is cached before enrichment, so the per-item updates below change
                // entries already in the cache.
                _cacheService.Add(localOnlineOrderingLocationModel);

                return new ServiceResult<IEnumerable<TLocal>>(localOnlineOrderingLocationModel, serverLocationsResult.ResponseCode);
            }

            async Task<ServiceResult<IEnumerable<TLocal>>> GetLocationsAndEnrichAsync<TLocal>()
                where TLocal : CacheableLocalOnlineOrderingLocationModel
            {
                var locations = await GetLocationsFromServerAsync<TLocal>();

                if (locations.Exception == null)
                {
                    if (await _geoLocationService.HasGeolocationPermissionsAsync())
                    {
                        // Only the first position emitted is used, and the cancellation token ends
                        // the wait for it.
                        var currentPosition = await _geoLocationService.ObserveCurrentLocation().FirstAsync().ToTask(cancellationToken);

                        foreach (var location in locations.Response)
                        {
                            // Each location has its own try, so a location that fails is logged
                            // and the loop goes on with the rest.
                            try
                            {
                                location.Distance = GetDistanceFromLocationAndCurrentPosition<T>(location, currentPosition);

                                _cacheService.Update(location);
                            }
                            catch (Exception exception)
                            {
                                _logger.Log(exception);
                            }
                        }
                    }

                    if (includeImage)
                    {
                        // One batch request covers all location numbers and asks for the menu
                        // image type.
                        var imageResponse = (await _imageService.GetLocationsImageAsync(locations.Response.Select(x => x.LocationNo), cancellationToken, ImageType.Menu)).ToList();

                        foreach (var location in locations.Response)
                        {
                            try
                            {
                                // Locations with no matching image, or an image without a URL, get
                                // a null Image.
                                location.Image = imageResponse.FirstOrDefault(x => x.Image.ParentId == location.LocationNo)?.Image.ImageUrl?.ToString();

                                _cacheService.Update(location);
                            }
                            catch (Exception exception)
                            {
                                _logger.Log(exception);
                            }
                        }

                    }
                }

                return locations;
            }

            if (forceUpdate)
            {
                // Every cached T is removed, not only stale ones, before the fetch fills the cache
                // again.
                _cacheService.Delete<T>();
                return await GetLocationsAndEnrichAsync<T>();
            }

            var cachedLocations = _cacheService.Get<T>().ToList();

            // Any cached entry counts as a hit; the result then has the list but no response code.
            return cachedLocations.Any()
                ? new ServiceResult<IEnumerable<T>>(cachedLocations)
                : await GetLocationsAndEnrichAsync<T>();
        }

        public async Task<ServiceResult<IEnumerable<T>>> GetLocationOpeningHoursAsync<T>(int locationNo, CancellationToken cancellationToken, DateTime? date = null, DurationEnum duration = DurationEnum.Day, bool forceUpdate = false)
            where T : CacheableLocalOpeningHoursModel
        {
            // A request without a date asks for today.
            var requestedDate = (date ?? DateTime.Today).Date;

            async Task<ServiceResult<IEnumerable<TLocal>>> GetLocationOpeningHoursFromServerAsync<TLocal>()
               where TLocal : CacheableLocalOpeningHoursModel
            {
                // The server gets the date as passed, possibly null, while cached entries carry
                // the normalised requestedDate.
                var openingHoursResult = await _locationService.GetLocationOpeningHoursAsync(locationNo, cancellationToken, date, duration);

                if (openingHoursResult.Exception != null)
                {
                    return new ServiceResult<IEnumerable<TLocal>>(openingHoursResult.ResponseCode, openingHoursResult.Exception);
                }

                var openingHoursModels = openingHoursResult.Response;

                if (openingHoursModels is null) return new ServiceResult<IEnumerable<TLocal>>(Enumerable.Empty<TLocal>(), openingHoursResult.ResponseCode);

                // Stamping each entry with the requested date and duration is what lets the
                // filtered lookup below find it again.
                var localOpeningHoursModel = openingHoursModels.Items
                   .Select(x => new CacheableLocalOpeningHoursModel(x) { RequestedDate = requestedDate, RequestedDuration = duration })
                   .Select(x => (TLocal)Activator.CreateInstance(typeof(TLocal), x)).ToList();

                _cacheService.Add(localOpeningHoursModel);

                return new ServiceResult<IEnumerable<TLocal>>(localOpeningHoursModel, openingHoursResult.ResponseCode);
            }

            // The cache answers with the hours of the asked location, day and duration only.
            if (forceUpdate)
            {
                // This clears cached hours of every location, date and duration, not just the ones
                // asked for.
                _cacheService.Delete<T>();
                return await GetLocationOpeningHoursFromServerAsync<T>();
            }

            // For example, hours cached for location 5 with Day duration on one date are not a hit
            // for location 5 with the same duration on the next date, so that date is fetched from
            // the server.
            var cachedLocations = _cacheService.Get<T>().Where(x => x.LocationId == locationNo && x.RequestedDate == requestedDate && x.RequestedDuration == duration).ToList();

            return cachedLocations.Any()
                ? new ServiceResult<IEnumerable<T>>(cachedLocations)
                : await GetLocationOpeningHoursFromServerAsync<T>();
        }

        /// <summary>
        /// Gives the distance from the current position to the location, or null when the location
        /// has no usable coordinates.
        /// </summary>
        internal static double? GetDistanceFromLocationAndCurrentPosition<T>(CacheableLocalOnlineOrderingLocationModel location, Position currentPosition)
            where T : CacheableLocalOnlineOrderingLocationModel
        {
            // A missing coordinate becomes 0 here, so it takes the same null path as a stored 0.
            var positionLatitude = location.Latitude.GetValueOrDefault();
            var positionLongitude = location.Longitude.GetValueOrDefault();

            // Both values must be non-zero; latitude 0 with longitude 10 still returns null.
            if (positionLatitude != 0 && positionLongitude != 0)
            {
                var targetPosition = new Position()
                {
                    Latitude = positionLatitude,
                    Longitude = positionLongitude
                };

                return currentPosition.GetDistanceToTarget(targetPosition);
            }

            return null;
        }
    }
}
