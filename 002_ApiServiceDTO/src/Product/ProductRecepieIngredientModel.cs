/*
 * Value-type row joining a recipe, its product and one ingredient, with quantity, display text,
 * category, active flag and modifiers.
 */
namespace ApiService.DTO.Product
{
    public struct ProductRecepieIngredientModel
    {
        public long RecipeId { get; set; }

        public long ProductId { get; set; }

        public long ProductPLU { get; set; }

        public long IngredientId { get; set; }

        public long IngredientPLU { get; set; }

        public string Description { get; set; }

        public double Quantity { get; set; }

        public string POSDisplay { get; set; }

        public int CategoryId { get; set; }

        public bool IsActive { get; set; }

        /// <summary>
        /// Copying the struct copies only this reference, so all copies share one modifier
        /// sequence.
        /// </summary>
        public System.Collections.Generic.IEnumerable<ProductModifier> Modifiers { get; set; }
    }
}
