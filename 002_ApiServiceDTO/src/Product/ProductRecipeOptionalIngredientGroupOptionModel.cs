/*
 * Describes one option in an optional-ingredient group: ingredient ids, name, extra price,
 * exclusion state, display order, modifiers and available swaps.
 */
using ApiService.DTO.Enums;using Newtonsoft.Json;using System.Collections.Generic;

namespace ApiService.DTO.Product
{
    public class ProductRecipeOptionalIngredientGroupOptionModel
    {
        /// <summary>
        /// Explicit JSON names keep the upper-case PLU and ID spellings on the wire.
        /// </summary>
        [JsonProperty("IngredientPLU")]
        public long IngredientPlu { get; set; }

        [JsonProperty("IngredientProductID")]
        public long IngredientProductId { get; set; }

        public string IngredientName { get; set; }

        public decimal? ExtraPrice { get; set; }

        public ProductExclusionState ExclusionState { get; set; }

        public int DisplayIndex { get; set; }

        public IEnumerable<IngredientModifier> Modifiers { get; set; }

        public IEnumerable<IngredientSwap> Swaps { get; set; }
    }
}
