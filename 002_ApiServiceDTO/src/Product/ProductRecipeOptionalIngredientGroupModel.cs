/*
 * Describes an optional-ingredient group with a required minimum count, a nullable maximum count,
 * a display name, a display style and options.
 */
using ApiService.DTO.Enums;using System.Collections.Generic;

namespace ApiService.DTO.Product
{
    public class ProductRecipeOptionalIngredientGroupModel
    {
        public int MinCount { get; set; }

        public int? MaxCount { get; set; }

        public string DisplayName { get; set; }

        public DisplayGroupDisplayStyle DisplayStyle { get; set; }

        public IEnumerable<ProductRecipeOptionalIngredientGroupOptionModel> Options { get; set; }
    }
}
