/*
 * Describes a default-ingredient group: whether a choice is required, its display name, display
 * style and options.
 */
using ApiService.DTO.Enums;using System.Collections.Generic;

namespace ApiService.DTO.Product
{
    public class ProductRecipeDefaultIngredientModel
    {
        public bool IsRequired { get; set; }

        public string DisplayName { get; set; }

        public DisplayGroupDisplayStyle DisplayStyle { get; set; }

        public IEnumerable<ProductRecipeDefaultIngredientOptionModel> Options { get; set; }
    }
}
