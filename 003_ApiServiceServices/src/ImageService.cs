/*
 * Gives callers one entry point for image URLs of vouchers, barcodes, locations, menu items, menu
 * pages, promotions and products. Most methods forward their arguments unchanged to
 * IImageApiService and return its ServiceResult. The batch and stream lookups for locations,
 * promotions, products and menu pages are handed to injected assignment helpers, each offering an
 * observable form and an awaited form. The detailed menu-item image joins both styles. The async
 * fetch publishes each successful URL into the injected OnlineMenuItemImageSubject, and the
 * observable method starts that fetch and returns the subject filtered by product id. The class
 * keeps no state of its own beyond these injected references.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.DTO;
using ApiService.DTO.Enums;
using ApiService.DTO.Image;
using ApiService.Interfaces;
using ApiService.Interfaces.Models;
using ApiService.Services.Assignments;
using ApiService.Services.Subjects;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using Symbol = ApiService.DTO.Enums.BarcodeImageSymbology;

namespace ApiService.Services
{
  public class ImageService : IImageService
  {
    private readonly AsyncHelper _asyncHelper;
    private readonly PromotionImageAssignment _promotionImageAssignment;
    /// <summary>
    /// This is a shared stream of menu-item images. GetOnlineMenuProductDetailedImageAsync pushes
    /// into it, and GetOnlineMenuProductDetailedImage reads from it filtered by product id.
    /// </summary>
    private readonly OnlineMenuItemImageSubject _onlineMenuItemImageSubject;
    private readonly IImageApiService _imageApiService;
    private readonly LocationImageAssignment _locationImageAssignment;
    private readonly ProductImageAssignment _productImageAssignment;
    private readonly OnlineMenuPageImageAssignment _menuPageImageAssignment;

    /// <summary>
    /// The dependencies are stored without null checks. A missing one only fails when a method that
    /// uses it runs.
    /// </summary>
    public ImageService(IImageApiService imageApiService, LocationImageAssignment locationImageAssignment,
                        AsyncHelper asyncHelper, PromotionImageAssignment promotionImageAssignment, 
                        ProductImageAssignment productImageAssignment, OnlineMenuItemImageSubject onlineMenuItemImageSubject, 
                        OnlineMenuPageImageAssignment menuPageImageAssignment)
    {
      _imageApiService          = imageApiService;
      _locationImageAssignment  = locationImageAssignment;
      _asyncHelper              = asyncHelper;
      _promotionImageAssignment = promotionImageAssignment;
      _productImageAssignment   = productImageAssignment;
      _onlineMenuItemImageSubject = onlineMenuItemImageSubject;
      _menuPageImageAssignment = menuPageImageAssignment;
    }

    public async Task<ApiService.Common.DTO.ServiceResult<Uri>> GetMobileVoucherImageAsync(int voucherId,
      CancellationToken cancellationToken, int? width = null, int? height = null)
    {
      // The voucher id and optional width and height, nulls included, are passed through as given.
      return await _imageApiService.GetMobileVoucherImageAsync(voucherId, cancellationToken, width, height);
    }

    public async Task<ApiService.Common.DTO.ServiceResult<PaginatedList<Uri>>> GetIntroductionPageImagesAsync(
      int pageId, CancellationToken cancellationToken, int? width = null, int? height = null)
    {
      return await _imageApiService.GetIntroductionPageImagesAsync(pageId, cancellationToken, width, height);
    }

    public async Task<ApiService.Common.DTO.ServiceResult<Uri>> GetMemberCardBarcodeUrlAsync(long memberId,
      CancellationToken cancellationToken, int? width = null, int? height = null,
      Symbol barcodeSymbology = Symbol.BarcodeQR)
    {
      // When the caller omits the symbology, the default BarcodeQR is what gets forwarded.
      return await _imageApiService.GetMemberCardBarcodeUrlAsync(memberId, cancellationToken, width, height,
                                                                 barcodeSymbology);
    }

    public async Task<ApiService.Common.DTO.ServiceResult<Uri>> GetLocationImageAsync(int locationId,
      CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null,
      int? height = null)
    {
      // The image type defaults to TypeD115X115 here and in most image lookups below. The
      // promotion lookups default to TypeOriginal instead.
      return await _imageApiService.GetLocationImageAsync(locationId, cancellationToken, imageType, width, height);
    }

    public IObservable<LocationImage> GetLocationsImageObservable(IEnumerable<int> locationIds,
      CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115,
      int? width = null, int? height = null)
    {
      // This is the streaming form of the location lookup. The helper produces LocationImage
      // values as an observable instead of a single awaited collection.
      return _locationImageAssignment.GetLocationsImage(locationIds, cancellationToken, imageType, width, height);
    }

    public async Task<IEnumerable<LocationImage>> GetLocationsImageAsync(IEnumerable<int> locationIds,
      CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115,
      int? width = null, int? height = null)
    {
      // This is the awaited form of the same lookup. It returns the full collection from the same
      // location helper.
      return await _locationImageAssignment.GetLocationsImageAsync(locationIds, cancellationToken, imageType, width,
                                                                   height);
    }

    public IObservable<OnlineMenuItemImage> GetOnlineMenuProductDetailedImage(int productId,
      CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null,
      int? height = null)
    {
      // The fetch starts before the observable is returned, and its returned result is not used
      // here. Any image reaches subscribers only through the subject. Whether a subscriber that
      // attaches after the push still receives it depends on OnlineMenuItemImageSubject itself.
      _asyncHelper.FireTaskAndForget(() => GetOnlineMenuProductDetailedImageAsync(productId, cancellationToken, imageType, width, height), AsyncMode.WaitForRunToComplete);
      
      // The filter only narrows by id. It passes on every image later pushed for this product,
      // including ones published by other calls.
      return _onlineMenuItemImageSubject
        .Where(x => x.MenuItemId == productId);
    }
    
    public async Task<ApiService.Common.DTO.ServiceResult<Uri>> GetOnlineMenuProductDetailedImageAsync(int productId,
      CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null,
      int? height = null)
    {
      var imageResult = 
        await _imageApiService.GetOnlineMenuProductDetailedImageAsync(productId, cancellationToken, imageType, width,
                                                                    height);
      // Only a successful result is published. On failure, subscribers see nothing for this call,
      // while the caller still gets the failed result. For example, a success for product 5 emits
      // an image with MenuItemId 5 and the returned URL.
      if (imageResult.IsSuccess)
      {
        _onlineMenuItemImageSubject.OnNext(new OnlineMenuItemImage
                                           {
                                             ImageUrl = imageResult.Response, MenuItemId = productId
                                           });
      }
      
      // The same result object goes back to the caller whether or not it was published.
      return imageResult;
    }

    public async Task<ApiService.Common.DTO.ServiceResult<PaginatedList<ImageUrlModel>>>
      GetOnlineMenuPageProductsImagesAsync(int pageId, CancellationToken cancellationToken, int? width = null,
        int? height = null)
    {
      return await _imageApiService.GetOnlineMenuPageProductsImagesAsync(pageId, cancellationToken, width, height);
    }

    /// <summary>
    /// Despite its singular name, pageId is a collection of page ids handed to the menu-page
    /// helper.
    /// </summary>
    public async Task<IReadOnlyCollection<OnlineMenuPageImage>> GetOnlineMenuPageImagesAsync(
      IEnumerable<int> pageId, ImageType imageType, CancellationToken cancellationToken, int? width = null,
      int? height = null)
    {
      return await _menuPageImageAssignment.GetPagesImagesAsync(pageId, imageType, cancellationToken, width, height);
    }
    
    public IObservable<OnlineMenuPageImage> GetOnlineMenuPageImages(
      IEnumerable<int> pageId, ImageType imageType, CancellationToken cancellationToken, int? width = null,
      int? height = null)
    {
      // This is the observable counterpart of GetOnlineMenuPageImagesAsync. It takes the same
      // arguments and uses the same helper.
      return _menuPageImageAssignment.GetPagesImages(pageId, imageType, cancellationToken, width, height);
    }
    
    public async Task<ApiService.Common.DTO.ServiceResult<Uri>> GetMemberFreeProductImageAsync(long productId,
      CancellationToken cancellationToken, ImageType imageType = ImageType.TypeD115X115, int? width = null,
      int? height = null)
    {
      return await _imageApiService.GetMemberFreeProductImageAsync(productId, cancellationToken, imageType,
                                                                   width, height);
    }

    public IObservable<PromotionImage> GetPromotionImage(int promotionId, CancellationToken cancellationToken,
      ImageType imageType = ImageType.TypeOriginal, int? width = null, int? height = null)
    {
      // The promotion single-image lookups default to TypeOriginal, unlike the 115x115 default
      // used for locations and menu items.
      return _promotionImageAssignment.GetPromotionImage(promotionId, cancellationToken, imageType,
                                                         width, height);
    }

    public async Task<PromotionImage> GetPromotionImageAsync(int promotionId, CancellationToken cancellationToken,
      ImageType imageType = ImageType.TypeOriginal, int? width = null, int? height = null)
    {
      return await _promotionImageAssignment.GetPromotionImageAsync(promotionId, cancellationToken, imageType,
                                                                    width, height);
    }

    public IObservable<PromotionImage> GetPromotionImages(IEnumerable<int> promotionIds, CancellationToken cancellationToken, IEnumerable<ImageTypeModel> imageTypes = null)
    {
      // imageTypes may be null and is forwarded as null. Any default choice of types is left to
      // the promotion helper.
      return _promotionImageAssignment.GetPromotionImages(promotionIds, cancellationToken, imageTypes);
    }

    public async Task<IList<PromotionImage>> GetPromotionImagesAsync(IEnumerable<int> promotionIds, CancellationToken cancellationToken, 
      IEnumerable<ImageTypeModel> imageTypes = null)
    {
      return await _promotionImageAssignment.GetPromotionImagesAsync(promotionIds, cancellationToken, imageTypes);
    }

    #region legacy code

    /// <summary>
    /// Gets the url of the product image
    /// </summary>
    public async Task<ApiService.Common.DTO.ServiceResult<Uri>> GetProductImageAsync(long productId,
      CancellationToken cancellationToken, int? width = null, int? height = null)
    {
      // The product id and optional size are forwarded unchanged to the image API service.
      return await _imageApiService.GetProductImageAsync(productId, cancellationToken, width, height);
    }
    
    public async Task<ApiService.Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetProductsImagesAsync(
      IList<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null)
    {
      // This is the batch form: it takes a list of product ids and returns one ImageUrlModel set
      // from the API service.
      return await _imageApiService.GetProductsImagesAsync(productsIds, cancellationToken, width, height);
    }

    public IObservable<ProductImage> GetProductsImages( IEnumerable<long> productsIds, CancellationToken cancellationToken, int? width = null, int? height = null)
    {
      // This is the streaming form of the product batch lookup. It goes through
      // ProductImageAssignment instead of calling the API service directly.
      return _productImageAssignment.GetProductsImages(productsIds, cancellationToken, width, height);
    }

    public async Task<ApiService.Common.DTO.ServiceResult<IEnumerable<InteractImageUrlModel>>> GetInteractImageAsync(
      IEnumerable<long> productId, long menuFlowId, CancellationToken cancellationToken, int? width = null,
      int? height = null)
    {
      // Several product ids are combined with a single menu flow id in one request.
      return await _imageApiService.GetInteractImageAsync(productId, menuFlowId, cancellationToken, width, height);
    }

    public async Task<ApiService.Common.DTO.ServiceResult<ImageUrlModel>> GetMenuFlowImageAsync(long menuFlowId,
      CancellationToken cancellationToken, int? width = null, int? height = null)
    {
      return await _imageApiService.GetMenuFlowImageAsync(menuFlowId, cancellationToken, width, height);
    }

    /// <summary>
    /// Order types are identified by plain ints and forwarded as a collection.
    /// </summary>
    public async Task<ApiService.Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetOrderTypeImagesAsync(
      IEnumerable<int> orderTypes, CancellationToken cancellationToken, int? width = null, int? height = null)
    {
      return await _imageApiService.GetOrderTypeImagesAsync(orderTypes, cancellationToken, width, height);
    }

    public async Task<ApiService.Common.DTO.ServiceResult<IEnumerable<ImageUrlModel>>> GetDietaryTagsImagesAsync(
      IEnumerable<long> dietaryTagIds, CancellationToken cancellationToken, int? width = null, int? height = null)
    {
      return await _imageApiService.GetDietaryTagsImagesAsync(dietaryTagIds, cancellationToken, width, height);
    }

    #endregion
  }
}
