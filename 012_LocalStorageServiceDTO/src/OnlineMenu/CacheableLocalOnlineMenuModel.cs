/*
 * Stores an online menu, its pages and the products on each page as flat CacheableItem rows. The
 * page and product constructors take the parent id from the caller, not from the model, and store
 * it as MenuId or MenuPageId. Rows can then be grouped by menu and page.
 */
using ApiService.DTO.MenuFlow;
using ApiService.DTO.OnlineMenu;
using CacheService.Abstraction;
using System;

namespace LocalStorageService.DTO.OnlineMenu
{
    public partial class CacheableLocalOnlineMenuPageResponseModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalOnlineMenuPageResponseModel()
        {

        }

        /// <summary>
        /// For example, a page with Id 7 built with menuId 3 gets Id 7 and MenuId 3; passing the
        /// wrong menuId files the page under another menu.
        /// </summary>
        public CacheableLocalOnlineMenuPageResponseModel(OnlineMenuPageResponseModel model, int menuId)
        {
            Id = model.Id;
            Name = model.Name;
            DisplayIndex = model.DisplayIndex;
            MenuId = menuId;
        }
    }

    public partial class CacheableLocalOnlineMenuProductResponseModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalOnlineMenuProductResponseModel()
        {

        }

        /// <summary>
        /// menuPageId works the same way as menuId for pages.
        /// </summary>
        public CacheableLocalOnlineMenuProductResponseModel(OnlineMenuProductResponseModel model, int menuPageId)
        {
            DisplayIndex = model.DisplayIndex;
            DisplayName = model.DisplayName;
            Id = model.Id;
            MenuFlowId = model.MenuFlowId;
            MinQty = model.MinQty;
            MaxQty = model.MaxQty;
            Plu = model.Plu;
            Price = model.Price;
            ProductId = model.ProductId;
            MenuPageId = menuPageId;
        }
    }

    public partial class CacheableLocalOnlineMenuResponseModel : CacheableItem
    {
        [Obsolete("For LiteDB serialization purposes only")]
        public CacheableLocalOnlineMenuResponseModel()
        {

        }

        public CacheableLocalOnlineMenuResponseModel(OnlineMenuResponseModel model)
        {
            Id = model.Id;
            Name = model.Name;
        }
    }
}
