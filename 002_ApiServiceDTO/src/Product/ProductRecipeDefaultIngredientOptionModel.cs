/*
 * Describes one option in a default-ingredient group. It flags whether the option is the default
 * and carries ingredient ids, name, price, exclusion state, display order, modifiers and an energy
 * value.
 */
using ApiService.DTO.Enums;using Newtonsoft.Json;using System.Collections.Generic;

namespace ApiService.DTO.Product
{
    public class ProductRecipeDefaultIngredientOptionModel
    {
        public bool IsDefault { get; set; }

        [JsonProperty("IngredientPLU")]
        public long IngredientPlu { get; set; }

        [JsonProperty("IngredientProductID")]
        public long IngredientProductId { get; set; }

        public string IngredientName { get; set; }
        
        public decimal? ExtraPrice { get; set; }

        public ProductExclusionState ExclusionState { get; set; }

        public int DisplayIndex { get; set; }

        public IEnumerable<IngredientModifier> Modifiers { get; set; }

        /// <summary>
        /// The JSON key is spelled as given in this attribute, not as the property name, so
        /// renaming either side changes the wire format.
        /// </summary>
        [JsonProperty("Kilojules")]
        public decimal? Kilojoules { get; set; }
    }
}
