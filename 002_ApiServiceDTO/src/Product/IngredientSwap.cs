/*
 * Describes a replacement ingredient that can be swapped in: its PLU, product id, name, extra
 * price, modifiers, exclusion state, display order and points cost.
 */
using ApiService.DTO.Enums;using ApiService.DTO.OnlineOrder;using Newtonsoft.Json;using System;using System.Collections.Generic;

namespace ApiService.DTO.Product
{    
    public class IngredientSwap
    {
        /// <summary>
        /// The JSON keys NewPLU and NewProductID map onto the Pascal-cased properties.
        /// </summary>
        [JsonProperty("NewPLU")]
        public long NewPlu { get; set; }

        [JsonProperty("NewProductID")]
        public long NewProductId { get; set; }
        
        public string Name { get; set; }
        
        public decimal? ExtraPrice { get; set; }
        
        public IEnumerable<IngredientModifier> Modifiers { get; set; }
        
        public ProductExclusionState ExclusionState { get; set; }

        public int DisplayIndex { get; set; }

        public PointsCost PointsCost { get; set; }
    }
}
