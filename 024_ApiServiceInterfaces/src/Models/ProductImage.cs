using System;

namespace ApiService.Interfaces.Models
{
    /// <summary>
    /// The image of one product.
    /// </summary>
    public class ProductImage
    {
        public long ProductId { get; set; }

        public Uri ImageUrl { get; set; }
    }
}
