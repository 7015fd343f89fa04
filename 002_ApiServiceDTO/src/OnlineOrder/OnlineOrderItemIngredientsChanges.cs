using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// The changes made to a product's recipe, by kind.
    /// </summary>
    public class OnlineOrderItemIngredientsChanges
    {
        public IEnumerable<OnlineOrderItemIngredientRemoval> Removals { get; set; }

        public IEnumerable<OnlineOrderItemIngredientSwap> Swaps { get; set; }

        public IEnumerable<OnlineOrderItemIngredientAddition> Additions { get; set; }

        public IEnumerable<OnlineOrderItemIngredientModification> Modifications { get; set; }
    }
}
