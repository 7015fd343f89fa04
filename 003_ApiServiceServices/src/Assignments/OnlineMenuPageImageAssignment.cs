/*
 * Fetches image URLs for online menu pages through the image API and maps them to
 * OnlineMenuPageImage models keyed by page id. Both public entry points hand the page ids to the
 * inherited RunBatchedAsync, and each batch it passes to the lambda becomes one request built by
 * CreateRequestInfo. The ConvertPayloadToModelAsync override maps a payload of image URL items to
 * models. The observable variant discards the task and returns the shared subject, while the async
 * variant awaits the collected models.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Core.Assignments;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces;
using ApiService.Interfaces.Models;
using ApiService.Services.Subjects;
using Flurl.Http;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections;

namespace ApiService.Services.Assignments
{
    public class OnlineMenuPageImageAssignment
        : BatchedServiceAssignment<
            OnlineMenuPageImageSubject,
            OnlineMenuPageImage,
            IEnumerable<ImageUrlModel>,
            int>
    {
        private readonly IImageApiService _imageApiService;

        /// <summary>
        /// The base receives an empty read-only list as its default, which is what
        /// ConvertPayloadToModelAsync returns for a missing or empty payload.
        /// </summary>
        public OnlineMenuPageImageAssignment(OnlineMenuPageImageSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IImageApiService imageApiService) : base(subject, Enumerable.Empty<OnlineMenuPageImage>().ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider)
        {
            _imageApiService = imageApiService;
        }

        public IObservable<OnlineMenuPageImage> GetPagesImages(IEnumerable<int> pageIds, ImageType imageType, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            // The returned task is discarded and the caller gets the shared subject as is, with no
            // filtering by page id.
            _ = RunBatchedAsync(cancellationToken,
                batch =>
                {
                    return CreateRequestInfo(batch, imageType, width, height);
                }, pageIds, 100);

            return _subject;
        }

        public async Task<IReadOnlyCollection<OnlineMenuPageImage>> GetPagesImagesAsync(IEnumerable<int> pageIds, ImageType imageType, CancellationToken cancellationToken, int? width = default, int? height = default)
            => await RunBatchedAsync(cancellationToken,
                batch =>
                {
                    return CreateRequestInfo(batch, imageType, width, height);
                }, pageIds, 100);

        protected override ValueTask<IReadOnlyCollection<OnlineMenuPageImage>> ConvertPayloadToModelAsync(IEnumerable<ImageUrlModel> payload, IEnumerable<int> argument, CancellationToken cancellationToken, bool forceRefresh)
        {
            if (payload.IsNullOrEmpty())
            {
                return new ValueTask<IReadOnlyCollection<OnlineMenuPageImage>>(_defaultValue);
            }

            // Items lacking a ParentId are dropped and the ParentId is narrowed to an int page id;
            // for example, three items where one has no ParentId yield two images.
            return new ValueTask<IReadOnlyCollection<OnlineMenuPageImage>>(payload.Where(item => item.ParentId.HasValue).Select(item => new OnlineMenuPageImage
            {
                PageId = (int)item.ParentId.Value,
                ImageUrl = item.ImageUrl
            }).ToReadOnlyList());
        }

        private GetRequestInfo<IEnumerable<ImageUrlModel>> CreateRequestInfo(IEnumerable<int> pageIds, ImageType imageType, int? width, int? height) => _imageApiService.GetPagesImagesRequestInfo(pageIds, imageType, width, height);
    }
}
