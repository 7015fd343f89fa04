using ApiService.DTO.OnlineMenu;
using CacheService.Abstraction;
using LiteDB;
using System;

namespace LocalStorageService.DTO.OnlineMenu
{
    /// <summary>
    /// Represents an online menu page
    /// </summary>
    public class LocalOnlineMenuPageResponseModel : OnlineMenuPageResponseModel, ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int      LocalStorageId  { get; set; }

        /// <summary>
        /// Last time the product was cached
        /// </summary>
        public DateTime TimeStamp       { get; set; }

        /// <summary>
        /// The menu id this page belongs to
        /// </summary>
        public int MenuId { get; set; }

        #region constructors
        /// <summary>
        /// Represents an online menu page
        /// </summary>
        public LocalOnlineMenuPageResponseModel()
        { }

        /// <summary>
        /// Represents an online menu page
        /// </summary>
        /// <param name="model">online menu page</param>
        /// <param name="menuId">the menu id this page belongs to</param>
        public LocalOnlineMenuPageResponseModel(OnlineMenuPageResponseModel model, int menuId)
        {
            // Only Id, Name and DisplayIndex come from the server page. MenuId is taken from the
            // argument because this record holds the link to its menu, which lets pages be found
            // by menu after caching. The page's own children are not copied here.
            Id           = model.Id;
            Name         = model.Name;
            DisplayIndex = model.DisplayIndex;
            MenuId       = menuId;
        }
        #endregion
    }
}
