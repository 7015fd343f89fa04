/*
 * Turns built products into online order items and compares a product with a member's favourite.
 * ToOnlineOrderItemModels maps each product through the private ToOnlineOrderItemModel, which
 * prices the line and asks GetOnlineOrderItemIngredientsChanges for the ingredient changes. Both
 * that method and IsSameAsFavorite read removals and swaps from the same Sections helper, so they
 * agree on what counts as removed or swapped.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Enums;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecProductExtensions
    {
        /// <summary>
        /// Deferred: the products are read only when the result is enumerated.
        /// </summary>
        public static IEnumerable<OnlineOrderItemModel> ToOnlineOrderItemModels(this IEnumerable<NorratecProduct> products)
        {
            return products.Select(product => product.ToOnlineOrderItemModel());
        }

        /// <summary>
        /// Removed and swapped defaults, chosen optional ingredients and extras as additions; null
        /// for a product that was not built.
        /// </summary>
        public static OnlineOrderItemIngredientsChanges GetOnlineOrderItemIngredientsChanges(this NorratecProduct product)
        {
            if (product == null)
            {
                return null;
            }

            // Removals and swaps come back as one tuple from a helper on Sections;
            // IsSameAsFavorite uses the same helper.
            var (removals, swaps) = product.Sections.GetIngredientsRemovedAndSwapped();

            // Only ingredients with Quantity above 0 become additions: first the chosen ones from
            // Optional sections, then the extras. With no Extras, the ?? supplies an empty
            // sequence, and ToList builds the list now, so later changes to the product do not
            // alter it.
            var additions = product.Sections
                .Where(section => section.SectionType == NorratecProductSectionType.Optional)
                .SelectMany(section => section.Ingredients)
                .Where(ingredient => ingredient.Quantity > 0)
                .Select(ingredient => ingredient.ToOnlineOrderItemIngredientAddition())
                .Concat(product.Extras?.Ingredients
                            .Where(extraIngredient => extraIngredient.Quantity > 0)
                            .Select(extraIngredient => extraIngredient.ToOnlineOrderItemIngredientAddition())
                        ?? Enumerable.Empty<OnlineOrderItemIngredientAddition>())
                .ToList();

            // Modifications is always an empty list, never null.
            return new OnlineOrderItemIngredientsChanges
            {
                Removals = removals,
                Swaps = swaps,
                Additions = additions,
                Modifications = new List<OnlineOrderItemIngredientModification>()
            };
        }

        /// <summary>
        /// Same PLU, and the same removals, swaps and optional additions (with quantities) as the
        /// favourite.
        /// </summary>
        public static bool IsSameAsFavorite(this NorratecProduct product, NorratecFavoriteProduct favourite)
        {
            // Different PLUs end the comparison before any section is read.
            if (product.Plu != favourite.Plu)
            {
                return false;
            }

            var (removals, swaps) = product.Sections.GetIngredientsRemovedAndSwapped();
            var additions = product.Sections.GetIngredientsMemberFavouriteItemAdditionModels();

            // Each side is sorted before SequenceEqual, so order does not matter but duplicates
            // do: removals 5,3 match a favourite's 3,5, while 3,3 does not match 3. Tuples sort by
            // their first item, then by the second. Addition quantities are cast to int, and a
            // favourite's null quantity counts as 0. Only Sections are read here, so
            // product.Extras take no part.
            return removals.Select(removal => removal.IngredientPlu).OrderBy(plu => plu)
                       .SequenceEqual(favourite.Removals.Select(removal => removal.Plu).OrderBy(plu => plu))
                   && swaps.Select(swap => (swap.NewPlu, swap.OldPlu)).OrderBy(swap => swap)
                       .SequenceEqual(favourite.Swaps.Select(swap => (swap.NewPlu, swap.OldPlu)).OrderBy(swap => swap))
                   && additions.Select(addition => (addition.IngredientPlu, Quantity: (int) addition.Qty)).OrderBy(addition => addition)
                       .SequenceEqual(favourite.Additions.Select(addition => (addition.Plu, Quantity: addition.Quantity.GetValueOrDefault())).OrderBy(addition => addition));
        }

        /// <summary>
        /// Unit price is the product's own price; the line value includes its ingredients, as for
        /// menu flow items.
        /// </summary>
        private static OnlineOrderItemModel ToOnlineOrderItemModel(this NorratecProduct product)
        {
            // For TotalPrice 12, IngredientsPrice 2 and Quantity 3, UnitPrice is 10 and Value is
            // 36.
            return new OnlineOrderItemModel
            {
                PLU = product.Plu,
                DisplayName = product.Name,
                DisplayDescription = product.Description,
                UnitPrice = product.TotalPrice - product.IngredientsPrice,
                Quantity = product.Quantity,
                Value = product.TotalPrice * product.Quantity,
                SpecialInstructions = product.SpecialInstructions,
                BrandId = product.BrandId,
                IngredientsChanges = product.GetOnlineOrderItemIngredientsChanges()
            };
        }
    }
}
