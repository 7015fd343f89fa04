/*
 * Fetches image URLs for products through the image API and maps them to ProductImage models keyed
 * by product id. Product ids go to the inherited RunBatchedAsync together with the value 100, and
 * each batch it passes to the lambda is turned into a request by CreateRequestInfo. The
 * ConvertPayloadToModelAsync override maps a paginated payload to models. GetProductsImages starts
 * that work without awaiting it and returns the shared subject, whereas GetProductsImagesAsync
 * awaits the collected results.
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
using ApiService.Core.DTO;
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
    public class ProductImageAssignment
        : BatchedServiceAssignment<
            ProductImageSubject,
            ProductImage,
            PaginatedList<ImageUrlModel>,
            long>
    {
        private readonly IImageApiService _imageApiService;

        /// <summary>
        /// The empty read-only list passed as the base default is what a missing or empty payload
        /// converts to.
        /// </summary>
        public ProductImageAssignment(ProductImageSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IImageApiService imageApiService) : base(subject, Enumerable.Empty<ProductImage>().ToReadOnlyList(), requestHandler, serviceAssignmentSemaphoreProvider)
        {
            _imageApiService = imageApiService;
        }

        public IObservable<ProductImage> GetProductsImages(IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = default, int? height = default)
        {
            // Width and height are forwarded unchanged to every batch request, so all batches ask
            // for the same image size.
            _ = RunBatchedAsync(cancellationToken,
                batch =>
                {
                    return CreateRequestInfo(batch, width, height);
                }, productsIds, 100);

            return _subject;
        }

        public async Task<IReadOnlyCollection<ProductImage>> GetProductsImagesAsync(IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = default, int? height = default)
            => await RunBatchedAsync(cancellationToken,
                batch =>
                {
                    return CreateRequestInfo(batch, width, height);
                }, productsIds, 100);

        protected override ValueTask<IReadOnlyCollection<ProductImage>> ConvertPayloadToModelAsync(PaginatedList<ImageUrlModel> payload, IEnumerable<long> argument, CancellationToken cancellationToken, bool forceRefresh)
        {
            // A null list and a list whose Items are null or empty both return _defaultValue, so
            // callers get an empty collection rather than an exception.
            if (payload is null || payload.Items.IsNullOrEmpty())
            {
                return new ValueTask<IReadOnlyCollection<ProductImage>>(_defaultValue);
            }

            // Items without a ParentId are skipped.
            return new ValueTask<IReadOnlyCollection<ProductImage>>(payload.Items.Where(item => item.ParentId.HasValue).Select(item => new ProductImage
            {
                ProductId = item.ParentId.Value,
                ImageUrl = item.ImageUrl
            }).ToReadOnlyList());
        }

        /// <summary>
        /// Only product ids and the optional size reach the request; unlike the page and promotion
        /// requests there is no image type parameter.
        /// </summary>
        private GetRequestInfo<PaginatedList<ImageUrlModel>> CreateRequestInfo(IEnumerable<long> productIds, int? width, int? height) => _imageApiService.GetProductsImagesRequestInfo(productIds, width, height);

    }
}
