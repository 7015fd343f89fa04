/*
 * Resolves promotion image URIs through the image API, one request per promotion id and image
 * type, and wraps each URI in a PromotionImage. Single lookups go through the inherited
 * RunWithObservable or RunAsync with a (promotionId, imageType) tuple as the argument.
 * ConvertPayloadToModelAsync takes that same tuple type and uses it to stamp the id and type onto
 * the model. The multi-promotion methods fan out over every id and type pair and combine the
 * single lookups, either by merging observables or by awaiting all tasks.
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
    public class PromotionImageAssignment
        : TransparentServiceAssignment<
            PromotionImageSubject,
            PromotionImage,
            Uri,
            (int, ImageType)>
    {
        private readonly IImageApiService _imageApiService;

        public PromotionImageAssignment(PromotionImageSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider, IImageApiService imageApiService) : base(subject, null, requestHandler, serviceAssignmentSemaphoreProvider)
        {
            _imageApiService = imageApiService;
        }

        /// <summary>
        /// Only images whose PromotionId and Type match this call pass through; if the stream also
        /// carries an image for promotion 2, the observable requested for promotion 1 drops it.
        /// </summary>
        public IObservable<PromotionImage> GetPromotionImage(int promotionId, CancellationToken cancellationToken, ImageType imageType = ImageType.PromotionImageBig, int? width = default, int? height = default)
            => RunWithObservable(GetPromotionImageRequestInfo(promotionId, imageType, width, height), cancellationToken, argument: (promotionId, imageType))
            .Where(promotionImage => promotionImage.PromotionId == promotionId && promotionImage.Type == imageType);

        public async Task<PromotionImage> GetPromotionImageAsync(int promotionId, CancellationToken cancellationToken, ImageType imageType = ImageType.PromotionImageBig, int? width = default, int? height = default)
            => await RunAsync(GetPromotionImageRequestInfo(promotionId, imageType, width, height), cancellationToken, argument: (promotionId, imageType));

        public IObservable<PromotionImage> GetPromotionImages(IEnumerable<int> promotionIds, CancellationToken cancellationToken, IEnumerable<ImageTypeModel> imageTypes = default)
        {
            // A null or empty type list falls back to a single big promotion image type, built
            // with only the type.
            if (imageTypes.IsNullOrEmpty())
            {
                imageTypes = new[] { new ImageTypeModel(ImageType.PromotionImageBig) };
            }

            // Every id is paired with every type, so two ids and three types give six lookups;
            // ToList fixes the pairs once, while the lazy Select calls GetPromotionImage only when
            // the sequence is enumerated.
            var promotionImagesTasks = promotionIds
            .SelectMany(
                promotionId => imageTypes.Select(
                    imageType => (promotionId, imageType)))
            .ToList()
            .Select(promotion => GetPromotionImage(promotion.promotionId, cancellationToken, promotion.imageType.Type, promotion.imageType.Width, promotion.imageType.Height));

            // Merge interleaves the lookups and emits images in arrival order rather than request
            // order.
            return Observable.Merge(promotionImagesTasks);
        }

        public async Task<IList<PromotionImage>> GetPromotionImagesAsync(IEnumerable<int> promotionIds, CancellationToken cancellationToken, IEnumerable<ImageTypeModel> imageTypes = default)
        {
            if (imageTypes.IsNullOrEmpty())
            {
                imageTypes = new[] { new ImageTypeModel(ImageType.PromotionImageBig) };
            }

            // The trailing ToList starts all lookups before WhenAll, and the result keeps pair
            // order; for example, ids 1 and 2 with one type yield the image for 1 and then the
            // image for 2.
            return await Task.WhenAll(promotionIds
            .SelectMany(
                promotionId => imageTypes.Select(
                    imageType => (promotionId, imageType)))
            .ToList()
            .Select(promotion => GetPromotionImageAsync(promotion.promotionId, cancellationToken, promotion.imageType.Type, promotion.imageType.Width, promotion.imageType.Height))
            .ToList());
        }

        /// <summary>
        /// The payload is only a URI, so the promotion id and type are taken from the tuple
        /// argument.
        /// </summary>
        protected override ValueTask<PromotionImage> ConvertPayloadToModelAsync(Uri payload, (int, ImageType) argument, CancellationToken cancellationToken, bool forceRefresh)
            => new ValueTask<PromotionImage>(new PromotionImage
            {
                Image = payload,
                PromotionId = argument.Item1,
                Type = argument.Item2
            });

        private GetRequestInfo<Uri> GetPromotionImageRequestInfo(int promotionId, ImageType imageType, int? width, int? height) => _imageApiService.GetPromotionImageRequestInfo(promotionId, imageType, width, height);
    }
}
