using System;
using ApiService.DTO.Enums;

namespace ApiService.Interfaces.Models
{
    /// <summary>
    /// One image of a promotion, in the image type it was asked for.
    /// </summary>
    public class PromotionImage
    {
        public Uri Image { get; set; }

        public int PromotionId { get; set; }

        public ImageType Type { get; set; }
    }
}
