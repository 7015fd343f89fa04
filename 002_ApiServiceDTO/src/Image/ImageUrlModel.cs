using System;

namespace ApiService.DTO.Image
{
    /// <summary>
    /// An image address; ParentId is the id of what the image belongs to (location, page, product).
    /// </summary>
    public class ImageUrlModel
    {
        public long? ParentId { get; set; }

        public Uri ImageUrl { get; set; }
    }
}
