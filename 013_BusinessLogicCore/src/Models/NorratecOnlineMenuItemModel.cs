/*
 * Abstract, immutable menu entry built from one of three sources: an API menu product response, a
 * menu flow, or a product. Each constructor fills only the fields its source provides, and the
 * rest keep their defaults (0, null or false). Type records whether the entry stands for a menu
 * flow or a product. DisplayIndex is taken from the source only in the API response constructor.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.OnlineMenu;
using BusinessLogic.Core.Models.MenuFlow;
using BusinessLogic.Core.Models.Product;
using Cart.Interfaces;
using NORRATEC.Extensions.BaseObjects;

namespace BusinessLogic.Core.Models
{
    public abstract class NorratecOnlineMenuItemModel : NotifyPropertyChanged
    {
        public string ProductName { get; }

        public string Description { get; }

        public decimal? Kilojoules { get; }

        public decimal? Price { get; }

        public IEnumerable<ApiService.DTO.Dietary.DietaryTag> DietaryTags { get; }

        public NorratecCartItemType Type { get; }

        public long ProductId { get; }

        public int MenuFlowId { get; }

        public long Plu { get; }

        public int DisplayIndex { get; }

        public ApiService.DTO.Enums.ProductExclusionState AvailabilityState { get; }

        public bool IsMinimumPriceVisible { get; }

        public bool HasSizingOptions { get; }

        public int MenuItemId { get; }

        public int? BrandId { get; }

        public IEnumerable<NorratecOnlineMenuSizeOption> ProductSizeOptions { get; }

        // Add this to populate OnlineMenuResponseModel Products or MenuFlows
        protected NorratecOnlineMenuItemModel(OnlineMenuProductResponseModel onlineMenuProductResponse, int? brandId = default)
        {
            MenuItemId = onlineMenuProductResponse.Id;

            ProductName = onlineMenuProductResponse.DisplayName;

            Description = onlineMenuProductResponse.PosDescription;

            // When the response asks to display the minimum price, that price is used. For
            // example, DisplayMinimumPrice true, MinimumPrice 8.00 and Price 10.00 give 8.00.
            Price = onlineMenuProductResponse.DisplayMinimumPrice ? onlineMenuProductResponse.MinimumPrice : onlineMenuProductResponse.Price;

            Kilojoules = onlineMenuProductResponse.Kilojoules;

            // Null tags become an empty sequence.
            DietaryTags = onlineMenuProductResponse.DietaryTags ?? Enumerable.Empty<ApiService.DTO.Dietary.DietaryTag>();

            // Missing ids and PLU become 0, so 0 here means "not provided".
            MenuFlowId = onlineMenuProductResponse.MenuFlowId ?? 0;

            ProductId = onlineMenuProductResponse.ProductId ?? 0;

            Plu = onlineMenuProductResponse.Plu ?? 0;

            DisplayIndex = onlineMenuProductResponse.DisplayIndex;

            // Determine type based on presence of menuFlowId
            Type = onlineMenuProductResponse.MenuFlowId != null ? NorratecCartItemType.MenuFlowItem : NorratecCartItemType.ProductItem;

            // Type depends only on whether MenuFlowId is present, not on ProductId. Both a menu
            // flow id and a product id still yield MenuFlowItem.
            AvailabilityState = onlineMenuProductResponse.State;

            IsMinimumPriceVisible = onlineMenuProductResponse.DisplayMinimumPrice;

            // Only size options marked Available are kept. The Where and Select are deferred, so
            // each enumeration builds new NorratecOnlineMenuSizeOption objects.
            ProductSizeOptions = onlineMenuProductResponse.ProductSizeOptions?
                .Where(productSize => productSize.SizingOptionAvailability == ApiService.DTO.Product.ProductSizingOptionAvailability.Available)
                .Select(productSize => new NorratecOnlineMenuSizeOption(productSize)) ?? Enumerable.Empty<NorratecOnlineMenuSizeOption>();

            HasSizingOptions = onlineMenuProductResponse.HasSizeOptions;

            BrandId = brandId;
        }

        // Add this to populate MenuFlow
        protected NorratecOnlineMenuItemModel(NorratecMenuFlow menuFlow, int? brandId = null)
        {
            // ProductId and Plu stay 0, ProductSizeOptions stays null, and IsMinimumPriceVisible
            // and HasSizingOptions stay false in this constructor.
            ProductName = menuFlow.Name;

            // The menu flow's Id serves as both MenuItemId and MenuFlowId.
            MenuItemId = menuFlow.Id;

            MenuFlowId = menuFlow.Id;

            Description = menuFlow.Description;

            Price = menuFlow.Price;

            Kilojoules = menuFlow.Kilojoules;

            AvailabilityState = menuFlow.AvailabilityState;

            // ToList takes a snapshot of the tags at construction time.
            DietaryTags = menuFlow.DietaryTags?.ToList() ?? Enumerable.Empty<ApiService.DTO.Dietary.DietaryTag>();

            // Menu Flow Items has no displayIndex on Business
            DisplayIndex = 0;

            BrandId = brandId;

            Type = NorratecCartItemType.MenuFlowItem;
        }

        // Add this to populate Products
        protected NorratecOnlineMenuItemModel(NorratecProduct product, int? brandId = null)
        {
            // MenuItemId and MenuFlowId stay 0 and IsMinimumPriceVisible stays false in this
            // constructor.
            ProductName = product.Name;

            ProductId = product.Id;

            Description = product.Description;

            Plu = product.Plu;

            Price = product.Price;

            Kilojoules = product.Kilojoules;

            AvailabilityState = product.AvailabilityState;

            HasSizingOptions = product.HasSizingOptions;

            // Unlike the API response constructor, every sizing option is kept, with no
            // availability filter.
            ProductSizeOptions = product.SizingOptions?.Select(sizingOption => new NorratecOnlineMenuSizeOption(sizingOption)) ??
                                 Enumerable.Empty<NorratecOnlineMenuSizeOption>();

            DietaryTags = product.DietaryTags?.ToList() ?? Enumerable.Empty<ApiService.DTO.Dietary.DietaryTag>();

            // Menu Flow Items has no displayIndex on Business
            DisplayIndex = 0;

            BrandId = brandId;

            Type = NorratecCartItemType.ProductItem;
        }
    }
}
