using System;

namespace ApiService.DTO.Image
{
    /// <summary>
    /// The image of a product as shown inside a combo.
    /// </summary>
    public class InteractImageUrlModel
    {
        public long MenuFlowId { get; set; }

        public long ProductId { get; set; }

        public Uri ImageUrl { get; set; }
    }
}
