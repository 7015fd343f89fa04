/*
 * Describes an ingredient modifier with its name and optional extra price.
 */
using Newtonsoft.Json;using System;

namespace ApiService.DTO.Product
{    
    public class IngredientModifier
    {
        /// <summary>
        /// Serialized under the JSON name ModifierID.
        /// </summary>
        [JsonProperty("ModifierID")]
        public long ModifierId { get; set; }

        public string ModifierName { get; set; }
        
        public decimal? ExtraPrice { get; set; }
    }
}
