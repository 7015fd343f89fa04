/*
 * Describes one size of a product with its names, serving text, PLU, product ids, price, optional
 * kilojoules, exclusion state and availability.
 */
using ApiService.DTO.Enums;using Newtonsoft.Json;using System;

namespace ApiService.DTO.Product
{
    public class ProductSizeOption
    {
        public string SizeName { get; set; }

        public string ServingSizeText { get; set; }

        public string ProductName { get; set; }
        
        /// <summary>
        /// Serialized under the JSON name PLU.
        /// </summary>
        [JsonProperty("PLU")]
        public long Plu { get; set; }

        public long ProductId { get; set; }

        public long OriginalProductId { get; set; }

        public decimal Price { get; set; }

        public decimal? Kilojoules { get; set; }

        public ProductExclusionState ExclusionState { get; set; }

        public ProductSizingOptionAvailability SizingOptionAvailability { get; set; }
    }
}
