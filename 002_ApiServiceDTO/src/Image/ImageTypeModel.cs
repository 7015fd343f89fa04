using ApiService.DTO.Enums;

namespace ApiService.DTO.Image
{
    /// <summary>
    /// An image kind to fetch, with an optional size in pixels.
    /// </summary>
    public class ImageTypeModel
    {
        public ImageType Type { get; set; }

        public int? Width { get; set; }

        public int? Height { get; set; }

        public ImageTypeModel(ImageType type, int? width = null, int? height = null)
        {
            Type = type;
            Width = width;
            Height = height;
        }
    }
}
