/*
 * Builds and runs image URL lookups for vouchers, introduction pages, member barcodes, locations,
 * menu products and pages, promotions, products, menu flows, order types and dietary tags. Single
 * lookups answer a Uri; batched ones answer a list or paged list of URL models. Every lookup ends
 * with optional width and height, both nullable, so callers can pass either, both or neither.
 * Several builders (locations, pages, promotion) have no Async twin here, and where a twin exists
 * it turns the image type and barcode symbology into optional parameters with defaults.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Image URL requests of the backend: each Get...RequestInfo builds a request, each ...Async
    /// runs one. Batched lookups answer one ImageUrlModel per item, its ParentId naming the item.
    /// </summary>
    public interface IImageApiService
    {
        GetRequestInfo<Uri> GetMobileVoucherImageRequestInfo(int voucherId, int? width = null, int? height = null);

        GetRequestInfo<PaginatedList<Uri>> GetIntroductionPageImagesRequestInfo(int pageId, int? width = null, int? height = null);

        /// <summary>
        /// Here the symbology is required and comes before the sizes; the Async form below makes it
        /// the last optional argument, defaulting to BarcodeQR.
        /// </summary>
        GetRequestInfo<Uri> GetMemberCardBarcodeUrlRequestInfo(long memberId, BarcodeImageSymbology barcodeSymbology, int? width = null, int? height = null);

        GetRequestInfo<Uri> GetLocationImageRequestInfo(int locationId, ImageType imageType, int? width = null, int? height = null);

        /// <summary>
        /// Location ids are ints, and the answer is an unpaged enumerable of ImageUrlModel; this
        /// interface has no Async counterpart for it.
        /// </summary>
        GetRequestInfo<IEnumerable<ImageUrlModel>> GetLocationsImageRequestInfo(IEnumerable<int> locationIds, ImageType imageType, int? width = null, int? height = null);

        GetRequestInfo<Uri> GetOnlineMenuProductDetailedImageRequestInfo(int productId, ImageType imageType, int? width = null, int? height = null);

        GetRequestInfo<PaginatedList<ImageUrlModel>> GetOnlineMenuPageProductsImagesRequestInfo(int pageId, int? width = null, int? height = null);

        /// <summary>
        /// Like the location batch, this takes a required image type and has no Async twin here.
        /// </summary>
        GetRequestInfo<IEnumerable<ImageUrlModel>> GetPagesImagesRequestInfo(IEnumerable<int> pageIds, ImageType imageType, int? width = null, int? height = null);

        GetRequestInfo<Uri> GetMemberFreeProductImageRequestInfo(long productId, ImageType imageType, int? width = null, int? height = null);

        /// <summary>
        /// Promotion images are available only as a builder in this interface.
        /// </summary>
        GetRequestInfo<Uri> GetPromotionImageRequestInfo(int promotionId, ImageType imageType, int? width = null, int? height = null);

        GetRequestInfo<Uri> GetProductImageRequestInfo(long productId, int? width = null, int? height = null);

        /// <summary>
        /// The builder returns a paged list and accepts any enumerable of ids, while
        /// GetProductsImagesAsync takes an IList.
        /// </summary>
        GetRequestInfo<PaginatedList<ImageUrlModel>> GetProductsImagesRequestInfo(IEnumerable<long> productIds, int? width = null, int? height = null);

        /// <summary>
        /// Needs the menu flow id alongside the product ids, and answers InteractImageUrlModel
        /// rather than ImageUrlModel.
        /// </summary>
        GetRequestInfo<IEnumerable<InteractImageUrlModel>> GetInteractImageRequestInfo(IEnumerable<long> productIds, long menuFlowId, int? width = null, int? height = null);

        GetRequestInfo<ImageUrlModel> GetMenuFlowImageRequestInfo(long menuFlowId, int? width = null, int? height = null);

        GetRequestInfo<IEnumerable<ImageUrlModel>> GetOrderTypeImagesRequestInfo(IEnumerable<int> orderTypes, int? width = null, int? height = null);

        GetRequestInfo<IEnumerable<ImageUrlModel>> GetDietaryTagsImagesRequestInfo(IEnumerable<long> dietaryTagIds, int? width = null, int? height = null);

        Task<ServiceResult<Uri>> GetMobileVoucherImageAsync(int voucherId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<PaginatedList<Uri>>> GetIntroductionPageImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null);

        /// <summary>
        /// BarcodeQR is used when no symbology is passed. Because it sits after width and height,
        /// choosing another symbology positionally means passing both sizes first; otherwise, name
        /// the argument.
        /// </summary>
        Task<ServiceResult<Uri>> GetMemberCardBarcodeUrlAsync(long memberId, CancellationToken cancellationToken, int? width = null, int? height = null, BarcodeImageSymbology barcodeSymbology = BarcodeImageSymbology.BarcodeQR);

        /// <summary>
        /// TypeD115X115 is the default image type for the location, detailed product and free
        /// product lookups in their Async forms.
        /// </summary>
        Task<ServiceResult<Uri>> GetLocationImageAsync(int locationId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        Task<ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(int productId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        Task<ServiceResult<PaginatedList<ImageUrlModel>>> GetOnlineMenuPageProductsImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<Uri>> GetMemberFreeProductImageAsync(long productId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null);

        Task<ServiceResult<Uri>> GetProductImageAsync(long productId, CancellationToken cancellationToken, int? width = null, int? height = null);

        /// <summary>
        /// The products' images as one list: the page's Items.
        /// </summary>
        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(IList<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null);

        /// <summary>
        /// productIds and menuFlowId are required; only the sizes are optional.
        /// </summary>
        Task<ServiceResult<IEnumerable<InteractImageUrlModel>>> GetInteractImageAsync(IEnumerable<long> productIds, long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<ImageUrlModel>> GetMenuFlowImageAsync(long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(IEnumerable<int> orderTypes, CancellationToken cancellationToken, int? width = null, int? height = null);

        Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(IEnumerable<long> dietaryTagIds, CancellationToken cancellationToken, int? width = null, int? height = null);
    }
}
