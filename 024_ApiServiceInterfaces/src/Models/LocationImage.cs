using ApiService.DTO.Image;

namespace ApiService.Interfaces.Models
{
    /// <summary>
    /// The image of one location, as the batched location image request returns it.
    /// </summary>
    public class LocationImage
    {
        public int LocationNo { get; set; }

        public ImageUrlModel Image { get; set; }
    }
}
