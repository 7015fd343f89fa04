/*
 * Fetches image URLs for a set of location ids in batches and turns each returned image into a
 * LocationImage keyed by its parent id. Both public entry points give RunBatchedAsync the ids and
 * a lambda that builds a request for each batch through the image API service, with the same image
 * type and size for every batch. GetLocationsImage returns the subject for callers to subscribe
 * to. GetLocationsImageAsync awaits and returns the converted collection.
 */
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces;
using ApiService.Interfaces.Models;
using ApiService.Services.Subjects;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services.Assignments
{
    public class LocationImageAssignment : BatchedServiceAssignment<LocationImageSubject, LocationImage, IEnumerable<ImageUrlModel>, int>
    {
        private readonly IImageApiService _imageApiService;

        /// <summary>
        /// The base receives the subject, an empty read-only LocationImage list, the request
        /// handler and the semaphore provider.
        /// </summary>
        public LocationImageAssignment(
            LocationImageSubject subject,
            IRequestHandler requestHandler,
            IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider,
            IImageApiService imageApiService) : base(subject, Enumerable.Empty<LocationImage>().ToReadOnlyList(),
            requestHandler, serviceAssignmentSemaphoreProvider)
        {
            _imageApiService = imageApiService;
        }

        public IObservable<LocationImage> GetLocationsImage(IEnumerable<int> locationIds,
            CancellationToken cancellationToken, ImageType imageType = ImageType.Location, int? width = null, int? height = null)
        {
            // The returned task is not awaited, so this method returns at once and results reach
            // only subscribers of the returned subject.
            RunBatchedAsync(cancellationToken, batch => CreateRequestInfo(batch, imageType, width, height), locationIds);
            return _subject;
        }

        public async Task<IEnumerable<LocationImage>> GetLocationsImageAsync(IEnumerable<int> locationIds,
            CancellationToken cancellationToken, ImageType imageType = ImageType.Location, int? width = null, int? height = null)
            => await RunBatchedAsync(cancellationToken, batch => CreateRequestInfo(batch, imageType, width, height), locationIds);

        protected override ValueTask<IReadOnlyCollection<LocationImage>> ConvertPayloadToModelAsync(IEnumerable<ImageUrlModel> payload,
            IEnumerable<int> argument, CancellationToken cancellationToken, bool forceRefresh)
        {
            // An empty payload returns _defaultValue and builds no list here.
            if (payload.IsNullOrEmpty())
                return new ValueTask<IReadOnlyCollection<LocationImage>>(_defaultValue);

            // Images without a ParentId are dropped, and ParentId is cast to int to give the
            // location number; for example, parent ids 7 and null give one LocationImage with
            // LocationNo 7.
            return new ValueTask<IReadOnlyCollection<LocationImage>>(
                payload.Where(item => item.ParentId.HasValue)
                    .Select(item => new LocationImage { LocationNo = (int) item.ParentId.Value, Image = item })
                    .ToReadOnlyList());
        }

        private GetRequestInfo<IEnumerable<ImageUrlModel>> CreateRequestInfo(IEnumerable<int> locationIds
            , ImageType imageType, int? width, int? height) => _imageApiService.GetLocationsImageRequestInfo(locationIds, imageType, width, height);
    }
}
