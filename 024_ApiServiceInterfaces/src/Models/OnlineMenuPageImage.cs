using System;

namespace ApiService.Interfaces.Models
{
    /// <summary>
    /// The image of one online menu page.
    /// </summary>
    public class OnlineMenuPageImage
    {
        public int PageId { get; set; }

        public Uri ImageUrl { get; set; }
    }
}
