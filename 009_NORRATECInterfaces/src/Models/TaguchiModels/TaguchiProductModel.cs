/*
 * Immutable cart line item that Newtonsoft.Json serializes with the short names id, price, qty and
 * itemType.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace NORRATEC.Interfaces.Models.TaguchiModels
{
    public readonly struct TaguchiProductModel
    {
        [JsonProperty("id")]
        public long Id { get; }
        
        [JsonProperty("price")]
        public decimal Price { get; }
        
        [JsonProperty("qty")] 
        public int Quantity { get; }

        /// <summary>
        /// StringEnumConverter writes the enum member's name instead of its underlying number, so
        /// renaming a member changes the output.
        /// </summary>
        [JsonProperty("itemType")]
        [JsonConverter(typeof(StringEnumConverter))]
        public TaguchiCartItemType ItemType { get; }

        public TaguchiProductModel(long id, decimal price, int quantity,
            TaguchiCartItemType itemType)
        {
            Id = id;
            Price = price;
            Quantity = quantity;
            ItemType = itemType;
        }
    }
}
