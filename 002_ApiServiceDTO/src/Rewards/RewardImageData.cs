/*
 * Pairs an image type with the image location as a Uri.
 */
using System;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Rewards
{
    public class RewardImageData
    {
        public ImageType ImageType { get; set; }
        public Uri ImageUrl { get; set; }
    }
}
