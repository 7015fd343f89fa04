/*
 * Converts the ingredient choices in a product's sections into order and favourite models. Default
 * sections produce removals and swaps measured against each section's default ingredient. Optional
 * sections produce additions for each ingredient with a positive quantity.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.FavoriteOrders;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecProductSectionExtensions
    {
        public static (IEnumerable<OnlineOrderItemIngredientRemoval>, IEnumerable<OnlineOrderItemIngredientSwap>)
            GetIngredientsRemovedAndSwapped(this IEnumerable<NorratecProductSection> sections)
        {
            var removals = new List<OnlineOrderItemIngredientRemoval>();
            var swaps    = new List<OnlineOrderItemIngredientSwap>();

            foreach (var section in sections
                                      .Where(section => section.SectionType == NorratecProductSectionType.Default))
            {
                // If several ingredients qualify, the last default ingredient and the last one
                // with a positive quantity are the ones used.
                NorratecProductIngredient        defaultIngredient  = null;
                NorratecProductIngredient        selectedIngredient = null;
                foreach (var ingredient in section.Ingredients)
                {
                    if (ingredient.IsDefault) defaultIngredient   = ingredient;
                    if (ingredient.Quantity > 0) selectedIngredient = ingredient;
                }

                // Nothing is emitted when a section has no default or the default is still the
                // selected ingredient. A selected ingredient that differs from the default becomes
                // a swap. For example, default white bread at 0 with brown bread at 1 gives one
                // swap.
                if (defaultIngredient != null && defaultIngredient != selectedIngredient)
                {
                    // With no ingredient selected, a default at quantity zero means it was taken
                    // out, so it is recorded as a removal.
                    if (selectedIngredient == null && defaultIngredient.Quantity == 0)
                    {
                        removals.Add(defaultIngredient.ToOnlineOrderItemIngredientRemoval());
                    }
                    else if (selectedIngredient != null)
                    {
                        swaps.Add(selectedIngredient.ToOnlineOrderItemIngredientSwap(defaultIngredient));
                    }
                }
            }

            return (removals, swaps);
        }

        /// <summary>
        /// Ingredients from all optional sections are flattened into one list. ToList runs the
        /// query once, at call time.
        /// </summary>
        public static IEnumerable<MemberFavouriteItemAdditionModel> GetIngredientsMemberFavouriteItemAdditionModels(
            this IEnumerable<NorratecProductSection> sections)
            => sections
               .Where(section => section.SectionType == NorratecProductSectionType.Optional)
               .SelectMany(section => section.Ingredients)
               .Where(ingredient => ingredient.Quantity > 0)
               .Select(ingredient => ingredient.ToMemberFavouriteItemAdditionModel())
               .ToList();
    }
}
