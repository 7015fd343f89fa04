/*
 * Describes a product's recipe for ordering: ids, name, price, stock quantity, an instruction
 * flag, exclusion state, size options, default ingredient groups and optional ingredient groups.
 */
using ApiService.DTO.Enums;using Newtonsoft.Json;using System.Collections.Generic;

namespace ApiService.DTO.Product
{
    public class ProductRecipeModel
    {
        /// <summary>
        /// The JSON keys ProductID and PLU map onto the Pascal-cased properties.
        /// </summary>
        [JsonProperty("ProductID")]
        public long ProductId { get; set; }

        [JsonProperty("PLU")]
        public long Plu { get; set; }

        public string ProductName { get; set; }

        public decimal Price { get; set; }

        public double StockQuantity { get; set; }

        public bool IsInstruction { get; set; }

        public ProductExclusionState ExclusionState { get; set; }

        public IEnumerable<ProductSizeOption> ProductSizeOptions { get; set; }

        public IEnumerable<ProductRecipeDefaultIngredientModel> DefaultIngredients { get; set; }

        public IEnumerable<ProductRecipeOptionalIngredientGroupModel> OptionalIngredientsGroups { get; set; }
    }
}
