/*
 * Groups a member's favorite-item ingredient changes by kind: removals, swaps, modifications and
 * additions. The constructor converts each of the four input sequences with ToReadOnlyList and
 * exposes the results as read-only lists.
 */
using System.Collections.Generic;

using ApiService.DTO.FavoriteOrders;
using NORRATEC.Extensions.Collections;

namespace BusinessLogic.Core.Models.Product
{
    public class IngredientsMemberFavoriteItemChanges
    {
        public IReadOnlyList<MemberFavouriteItemRemovalModel> IngredientsRemoved { get; }
        public IReadOnlyList<MemberFavouriteItemSwapModel> IngredientsSwapped { get; }
        public IReadOnlyList<MemberFavouriteItemModificationModel> IngredientsModified { get; }
        public IReadOnlyList<MemberFavouriteItemAdditionModel> IngredientsAdded { get; }

        /// <summary>
        /// Each argument has its own model type, so passing them in the wrong position does not
        /// compile.
        /// </summary>
        public IngredientsMemberFavoriteItemChanges(IEnumerable<MemberFavouriteItemRemovalModel> ingredientsRemoved, IEnumerable<MemberFavouriteItemSwapModel> ingredientsSwapped, IEnumerable<MemberFavouriteItemModificationModel> ingredientsModified, IEnumerable<MemberFavouriteItemAdditionModel> ingredientsAdded)
        {
            IngredientsRemoved = ingredientsRemoved.ToReadOnlyList();
            IngredientsSwapped = ingredientsSwapped.ToReadOnlyList();
            IngredientsModified = ingredientsModified.ToReadOnlyList();
            IngredientsAdded = ingredientsAdded.ToReadOnlyList();
        }
    }
}
