/*
 * Turns image lookups into GET request descriptions and runs them through the shared request
 * handler. Each RequestInfo builder starts from BaseUrl, adds path segments and query values,
 * passes the URL through Sized, and wraps it in a GetRequestInfo typed with the expected response.
 * Each Async method calls its matching builder and awaits the handler with the caller's
 * cancellation token. The builders are public, so a request description can be obtained without
 * sending it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces;
using Flurl;
using static ApiService.Core.Extensions.FlurlExtensions;

namespace ApiService.Services.ApiServices
{
    /// <summary>
    /// Builds and runs the image URL requests under the images path. Every request takes an
    /// optional width and height; a null one is left out of the query.
    /// </summary>
    public class ImageApiService : ApiServiceBase, IImageApiService
    {
        /// <summary>
        /// Path segments and the query key shared by several routes; changing one moves every route
        /// that uses it.
        /// </summary>
        private const string Images = "images";
        private const string OnlineMenu = "onlineMenu";
        private const string Pages = "pages";
        private const string Products = "products";
        private const string MenuFlows = "menuFlows";
        private const string ImageTypeParam = "imageType";

        /// <summary>
        /// Every route here starts from the base URL plus images; the false argument keeps Flurl
        /// from fully encoding that segment, and the getter runs again on each access.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(Images, false);

        /// <summary>
        /// Adds no state; requests go through the handler given to the base class.
        /// </summary>
        public ImageApiService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        /// <summary>
        /// Example: voucherId 7, width 300 and height null give images/mobileVouchers/7?width=300
        /// under the base URL.
        /// </summary>
        public GetRequestInfo<Uri> GetMobileVoucherImageRequestInfo(int voucherId, int? width = null, int? height = null) =>
            new GetRequestInfo<Uri>(Sized(BaseUrl.AppendPathSegments("mobileVouchers", voucherId), width, height));

        /// <summary>
        /// Returns a paged list of URIs for one introduction page, at
        /// images/introductionPages/{pageId}.
        /// </summary>
        public GetRequestInfo<PaginatedList<Uri>> GetIntroductionPageImagesRequestInfo(int pageId, int? width = null, int? height = null) =>
            new GetRequestInfo<PaginatedList<Uri>>(Sized(BaseUrl.AppendPathSegments("introductionPages", pageId), width, height));

        /// <summary>
        /// The symbology value is set before Sized runs, so the query reads symbology, then width,
        /// then height on the route images/members/{memberId}/cardBarcode.
        /// </summary>
        public GetRequestInfo<Uri> GetMemberCardBarcodeUrlRequestInfo(long memberId, BarcodeImageSymbology barcodeSymbology, int? width = null, int? height = null) =>
            new GetRequestInfo<Uri>(Sized(BaseUrl.AppendPathSegments("members", memberId, "cardBarcode").SetQueryParam("symbology", barcodeSymbology), width, height));

        /// <summary>
        /// Single-location route images/locations/{locationId}; imageType is required here, though
        /// the async wrapper gives it a default.
        /// </summary>
        public GetRequestInfo<Uri> GetLocationImageRequestInfo(int locationId, ImageType imageType, int? width = null, int? height = null) =>
            new GetRequestInfo<Uri>(Sized(BaseUrl.AppendPathSegments("locations", locationId).SetQueryParam(ImageTypeParam, imageType), width, height));

        /// <summary>
        /// Batch route images/locations with the ids under the locationIds key through
        /// SetCollectionQueryParam; the result is a plain list rather than a paged one.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetLocationsImageRequestInfo(IEnumerable<int> locationIds, ImageType imageType, int? width = null, int? height = null) =>
            new GetRequestInfo<IEnumerable<ImageUrlModel>>(Sized(BaseUrl.AppendPathSegment("locations").SetCollectionQueryParam("locationIds", locationIds).SetQueryParam(ImageTypeParam, imageType), width, height));

        /// <summary>
        /// Online-menu product route images/onlineMenu/products/{productId}, apart from the plain
        /// images/products/{productId} route of GetProductImageRequestInfo.
        /// </summary>
        public GetRequestInfo<Uri> GetOnlineMenuProductDetailedImageRequestInfo(int productId, ImageType imageType, int? width = null, int? height = null) =>
            new GetRequestInfo<Uri>(Sized(BaseUrl.AppendPathSegments(OnlineMenu, Products, productId).SetQueryParam(ImageTypeParam, imageType), width, height));

        /// <summary>
        /// Route images/onlineMenu/pages/{pageId}/products; the answer is paged, so a caller reads
        /// Items from the returned PaginatedList.
        /// </summary>
        public GetRequestInfo<PaginatedList<ImageUrlModel>> GetOnlineMenuPageProductsImagesRequestInfo(int pageId, int? width = null, int? height = null) =>
            new GetRequestInfo<PaginatedList<ImageUrlModel>>(Sized(BaseUrl.AppendPathSegments(OnlineMenu, Pages, pageId, Products), width, height));

        /// <summary>
        /// Batch over pages at images/onlineMenu/pages, with ids under pageIds and one imageType
        /// for all of them.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetPagesImagesRequestInfo(IEnumerable<int> pageIds, ImageType imageType, int? width = null, int? height = null) =>
            new GetRequestInfo<IEnumerable<ImageUrlModel>>(Sized(BaseUrl.AppendPathSegments(OnlineMenu, Pages).SetCollectionQueryParam("pageIds", pageIds).SetQueryParam(ImageTypeParam, imageType), width, height));

        /// <summary>
        /// Route images/memberFreeProducts/{productId} with the imageType query value.
        /// </summary>
        public GetRequestInfo<Uri> GetMemberFreeProductImageRequestInfo(long productId, ImageType imageType, int? width = null, int? height = null) =>
            new GetRequestInfo<Uri>(Sized(BaseUrl.AppendPathSegments("memberFreeProducts", productId).SetQueryParam(ImageTypeParam, imageType), width, height));

        public GetRequestInfo<Uri> GetPromotionImageRequestInfo(int promotionId, ImageType imageType, int? width = null, int? height = null) =>
            new GetRequestInfo<Uri>(Sized(BaseUrl.AppendPathSegments("promotions", promotionId).SetQueryParam(ImageTypeParam, imageType), width, height));

        /// <summary>
        /// Plain product route images/products/{productId}, with no imageType query value.
        /// </summary>
        public GetRequestInfo<Uri> GetProductImageRequestInfo(long productId, int? width = null, int? height = null) =>
            new GetRequestInfo<Uri>(Sized(BaseUrl.AppendPathSegments(Products, productId), width, height));

        /// <summary>
        /// Batch product route with ids under productIds; the paged answer is flattened by
        /// GetProductsImagesAsync.
        /// </summary>
        public GetRequestInfo<PaginatedList<ImageUrlModel>> GetProductsImagesRequestInfo(IEnumerable<long> productIds, int? width = null, int? height = null) =>
            new GetRequestInfo<PaginatedList<ImageUrlModel>>(Sized(BaseUrl.AppendPathSegment(Products).SetCollectionQueryParam("productIds", productIds), width, height));

        /// <summary>
        /// Route images/menuFlows/{menuFlowId}/interact, narrowed by the productIds list, answering
        /// with InteractImageUrlModel entries.
        /// </summary>
        public GetRequestInfo<IEnumerable<InteractImageUrlModel>> GetInteractImageRequestInfo(IEnumerable<long> productIds, long menuFlowId, int? width = null, int? height = null) =>
            new GetRequestInfo<IEnumerable<InteractImageUrlModel>>(Sized(BaseUrl.AppendPathSegments(MenuFlows, menuFlowId, "interact").SetCollectionQueryParam("productIds", productIds), width, height));

        /// <summary>
        /// Single image for a whole menu flow at images/menuFlows/{menuFlowId}.
        /// </summary>
        public GetRequestInfo<ImageUrlModel> GetMenuFlowImageRequestInfo(long menuFlowId, int? width = null, int? height = null) =>
            new GetRequestInfo<ImageUrlModel>(Sized(BaseUrl.AppendPathSegments(MenuFlows, menuFlowId), width, height));

        /// <summary>
        /// The query key comes from nameof(orderTypes), so it is orderTypes, and renaming the
        /// parameter renames the key the server receives.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetOrderTypeImagesRequestInfo(IEnumerable<int> orderTypes, int? width = null, int? height = null) =>
            new GetRequestInfo<IEnumerable<ImageUrlModel>>(Sized(BaseUrl.AppendPathSegment("orderTypes").SetCollectionQueryParam(nameof(orderTypes), orderTypes), width, height));

        /// <summary>
        /// Same nameof pattern: the key is dietaryTagIds, tied to the parameter name.
        /// </summary>
        public GetRequestInfo<IEnumerable<ImageUrlModel>> GetDietaryTagsImagesRequestInfo(IEnumerable<long> dietaryTagIds, int? width = null, int? height = null) =>
            new GetRequestInfo<IEnumerable<ImageUrlModel>>(Sized(BaseUrl.AppendPathSegment("dietaryTags").SetCollectionQueryParam(nameof(dietaryTagIds), dietaryTagIds), width, height));

        /// <summary>
        /// Builds the voucher request and awaits the handler; the handler's ServiceResult is passed
        /// back unchanged.
        /// </summary>
        public async Task<ServiceResult<Uri>> GetMobileVoucherImageAsync(int voucherId, CancellationToken cancellationToken, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetMobileVoucherImageRequestInfo(voucherId, width, height), cancellationToken);

        public async Task<ServiceResult<PaginatedList<Uri>>> GetIntroductionPageImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetIntroductionPageImagesRequestInfo(pageId, width, height), cancellationToken);

        /// <summary>
        /// Parameter order differs from the builder: width and height come before barcodeSymbology,
        /// which defaults to BarcodeQR.
        /// </summary>
        public async Task<ServiceResult<Uri>> GetMemberCardBarcodeUrlAsync(long memberId, CancellationToken cancellationToken, int? width = null, int? height = null,
            BarcodeImageSymbology barcodeSymbology = BarcodeImageSymbology.BarcodeQR) =>
            await _requestHandler.ExecuteAsync(GetMemberCardBarcodeUrlRequestInfo(memberId, barcodeSymbology, width, height), cancellationToken);

        /// <summary>
        /// imageType defaults to TypeD115X115 when the caller gives none, while width and height
        /// still default to null and are left out of the query.
        /// </summary>
        public async Task<ServiceResult<Uri>> GetLocationImageAsync(int locationId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetLocationImageRequestInfo(locationId, imageType, width, height), cancellationToken);

        public async Task<ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(int productId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetOnlineMenuProductDetailedImageRequestInfo(productId, imageType, width, height), cancellationToken);

        /// <summary>
        /// Returns the paged result as it is, unlike GetProductsImagesAsync, which unwraps the
        /// page.
        /// </summary>
        public async Task<ServiceResult<PaginatedList<ImageUrlModel>>> GetOnlineMenuPageProductsImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetOnlineMenuPageProductsImagesRequestInfo(pageId, width, height), cancellationToken);

        public async Task<ServiceResult<Uri>> GetMemberFreeProductImageAsync(long productId, CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetMemberFreeProductImageRequestInfo(productId, imageType, width, height), cancellationToken);

        public async Task<ServiceResult<Uri>> GetProductImageAsync(long productId, CancellationToken cancellationToken, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetProductImageRequestInfo(productId, width, height), cancellationToken);

        /// <summary>
        /// The same paged request as the batched product images; only the page's items are kept,
        /// while the code, message and exception still reach the caller.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(IList<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null)
        {
            // The IList of ids goes to the builder as an IEnumerable, and the handler answers with
            // a PaginatedList of ImageUrlModel.
            var result = await _requestHandler.ExecuteAsync(GetProductsImagesRequestInfo(productsIds, width, height), cancellationToken);
            // Example: a failed call with a null Response yields an empty sequence plus the
            // handler's code, message and exception, so this method never returns a null list.
            return new ServiceResult<IEnumerable<ImageUrlModel>>(result.Response?.Items ?? Enumerable.Empty<ImageUrlModel>(), result.ResponseCode, result.Message, result.Exception);
        }

        /// <summary>
        /// Takes the cancellation token after the ids and the menu flow id; the builder itself
        /// takes no token.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<InteractImageUrlModel>>> GetInteractImageAsync(IEnumerable<long> productIds, long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetInteractImageRequestInfo(productIds, menuFlowId, width, height), cancellationToken);

        public async Task<ServiceResult<ImageUrlModel>> GetMenuFlowImageAsync(long menuFlowId, CancellationToken cancellationToken, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetMenuFlowImageRequestInfo(menuFlowId, width, height), cancellationToken);

        /// <summary>
        /// No check is made for an empty list; the request is built and sent either way.
        /// </summary>
        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(IEnumerable<int> orderTypes, CancellationToken cancellationToken, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetOrderTypeImagesRequestInfo(orderTypes, width, height), cancellationToken);

        public async Task<ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(IEnumerable<long> dietaryTagIds, CancellationToken cancellationToken, int? width = null, int? height = null) =>
            await _requestHandler.ExecuteAsync(GetDietaryTagsImagesRequestInfo(dietaryTagIds, width, height), cancellationToken);

        /// <summary>
        /// Example: width 200 and height 150 append width=200&amp;height=150 after any query values
        /// already set; with both null the URL gains no query values from here.
        /// </summary>
        private static Url Sized(Url url, int? width, int? height) => url.SetQueryParam("width", width).SetQueryParam("height", height);
    }
}
