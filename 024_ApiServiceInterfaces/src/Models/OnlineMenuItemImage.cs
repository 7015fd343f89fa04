using System;

namespace ApiService.Interfaces.Models
{
    /// <summary>
    /// The detailed image of one online menu item.
    /// </summary>
    public class OnlineMenuItemImage
    {
        public int MenuItemId { get; set; }

        public Uri ImageUrl { get; set; }
    }
}
