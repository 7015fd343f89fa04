/*
 * Immutable cart-abandonment payload whose properties Newtonsoft.Json serializes under the names
 * total and products.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace NORRATEC.Interfaces.Models.TaguchiModels
{
    public readonly struct TaguchiAbandonmentCartEventModel
    {
        /// <summary>
        /// Nullable, so a missing total is written as null rather than zero.
        /// </summary>
        [JsonProperty("total")]
        public decimal? Total { get; }
        
        [JsonProperty("products")]
        public IEnumerable<TaguchiProductModel> Products { get; }

        public TaguchiAbandonmentCartEventModel(decimal? total, IEnumerable<TaguchiProductModel> products)
        {
            Total = total;
            Products = products;
        }
    }
}
