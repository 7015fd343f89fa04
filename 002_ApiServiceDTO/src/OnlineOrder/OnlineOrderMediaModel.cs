/*
 * A media entry for an order: id, media type string and Uri.
 */
using System;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderMediaModel
    {
        public long Id { get; set; }

        public string MediaType { get; set; }

        public Uri MediaUrl { get; set; }
    }
}
