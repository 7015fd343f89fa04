/*
 * Offers image lookups in three shapes: Tasks wrapping a ServiceResult, Tasks returning plain
 * image collections, and IObservable streams. Most plain and streamed forms come in pairs, an
 * observable and an Async method over the same arguments, covering locations, menu pages, single
 * and batched promotions, and products. Symbol aliases BarcodeImageSymbology to keep the barcode
 * signature short.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces.Models;
using Symbol = ApiService.DTO.Enums.BarcodeImageSymbology;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>ImageService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IImageService
    {
        Task<ServiceResult<Uri>> GetMobileVoucherImageAsync(int voucherId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<PaginatedList<Uri>>> GetIntroductionPageImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<Uri>> GetMemberCardBarcodeUrlAsync(long memberId, CancellationToken cancellationToken, int? width = null, int? height = null, Symbol barcodeSymbology = Symbol.BarcodeQR);

        Task<ServiceResult<Uri>> GetLocationImageAsync(int locationId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        /// <summary>
        /// Returns an IObservable of LocationImage, while the Async twin below returns the same
        /// element type as an enumerable with no ServiceResult wrapper.
        /// </summary>
        IObservable<LocationImage> GetLocationsImageObservable(IEnumerable<int> locationIds, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        Task<IEnumerable<LocationImage>> GetLocationsImageAsync(IEnumerable<int> locationIds, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        /// <summary>
        /// Although it lacks the Async suffix, this single-product lookup returns an IObservable of
        /// OnlineMenuItemImage, while GetOnlineMenuProductDetailedImageAsync answers a
        /// ServiceResult of Uri.
        /// </summary>
        IObservable<OnlineMenuItemImage> GetOnlineMenuProductDetailedImage(int productId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        Task<ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(int productId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        Task<ServiceResult<PaginatedList<ImageUrlModel>>> GetOnlineMenuPageProductsImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null);

        /// <summary>
        /// pageId is an enumerable of page ids. The image type is required here, unlike in the
        /// defaulted single lookups, and the result is a read-only collection.
        /// </summary>
        Task<IReadOnlyCollection<OnlineMenuPageImage>> GetOnlineMenuPageImagesAsync(IEnumerable<int> pageId, ImageType imageType, CancellationToken cancellationToken, int? width = null, int? height = null);

        IObservable<OnlineMenuPageImage> GetOnlineMenuPageImages(IEnumerable<int> pageId, ImageType imageType, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<Uri>> GetMemberFreeProductImageAsync(long productId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        /// <summary>
        /// Promotion lookups default to TypeOriginal, not TypeD115X115 as the other image-typed
        /// lookups do.
        /// </summary>
        IObservable<PromotionImage> GetPromotionImage(int promotionId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeOriginal, int? width = null, int? height = null);

        Task<PromotionImage> GetPromotionImageAsync(int promotionId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeOriginal, int? width = null, int? height = null);

        /// <summary>
        /// The batched promotion forms take a sequence of ImageTypeModel instead of one image type
        /// and sizes; by default they pass null.
        /// </summary>
        IObservable<PromotionImage> GetPromotionImages(IEnumerable<int> promotionIds, CancellationToken cancellationToken, IEnumerable<ImageTypeModel> imageTypes = null);

        /// <summary>
        /// Returns an IList of PromotionImage directly rather than a ServiceResult.
        /// </summary>
        Task<IList<PromotionImage>> GetPromotionImagesAsync(IEnumerable<int> promotionIds, CancellationToken cancellationToken, IEnumerable<ImageTypeModel> imageTypes = null);

        Task<ServiceResult<Uri>> GetProductImageAsync(long productId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(IList<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null);

        /// <summary>
        /// Streams ProductImage values, a different element type from the ImageUrlModel list that
        /// GetProductsImagesAsync returns.
        /// </summary>
        IObservable<ProductImage> GetProductsImages(IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null);

        /// <summary>
        /// productId here is an enumerable of product ids, paired with one menu flow id.
        /// </summary>
        Task<ServiceResult<IEnumerable<InteractImageUrlModel>>> GetInteractImageAsync(IEnumerable<long> productId, long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<ImageUrlModel>> GetMenuFlowImageAsync(long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(IEnumerable<int> orderTypes, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(IEnumerable<long> dietaryTagIds, CancellationToken cancellationToken, int? width = null, int? height = null);
    }
}
