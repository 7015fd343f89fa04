/*
 * Groups the extra ingredients of one optional group under a shared limit: MaxCount caps the sum
 * of all quantities, and 0 means no limit. At construction only in-stock options are kept, sorted
 * by DisplayIndex and turned into ingredients by the subclass's CreateExtraIngredient. Copy clones
 * each ingredient with the same isFree flag. The quantity methods act only on ingredients held by
 * this section, and the count, availability and price are computed on every read rather than
 * cached.
 */
namespace BusinessLogic.Core.Models.Product
{
    using System.Collections.Generic;
    using System.Linq;
    using ApiService.DTO.Enums;
    using ApiService.DTO.Product;
    using NORRATEC.Extensions.BaseObjects;
    using NORRATEC.Extensions.Collections;

    public abstract class NorratecProductExtraSection : NotifyPropertyChanged
    {
        protected NorratecProductExtraSection(ProductRecipeOptionalIngredientGroupModel ingredientGroup)
        {
            // A null Options list gives an empty section; CreateExtraIngredient runs from the base
            // constructor, before the subclass constructor body.
            this.Ingredients = ingredientGroup.Options
                ?.Where(option => option.ExclusionState == ProductExclusionState.InStock)
                .OrderBy(option => option.DisplayIndex)
                .Select(this.CreateExtraIngredient)
                .ToReadOnlyList() ?? new List<NorratecProductExtraIngredient>();
            // A missing limit becomes 0, which CanAddMore treats as unlimited.
            this.MaxCount = ingredientGroup.MaxCount ?? 0;
        }

        protected NorratecProductExtraSection(NorratecProductExtraSection extras, bool isFree)
        {
            this.Ingredients = extras
                .Ingredients
                .Select(option => option.Copy(isFree))
                .ToReadOnlyList();

            this.MaxCount = extras.MaxCount;
        }

        protected abstract NorratecProductExtraIngredient CreateExtraIngredient(
            ProductRecipeOptionalIngredientGroupOptionModel option);

        public abstract NorratecProductExtraSection Copy(bool isFree);

        public IReadOnlyList<NorratecProductExtraIngredient> Ingredients { get; }

        public int MaxCount { get; }

        /// <summary>
        /// Example: with MaxCount 3 and quantities 2 and 1 the count is 3, so nothing more can be
        /// added.
        /// </summary>
        public bool CanAddMore => this.MaxCount == 0 || this.SelectedIngredientsCount < this.MaxCount;

        public int SelectedIngredientsCount => this.Ingredients.Sum(ingredient => ingredient.Quantity);

        public bool AreAllSelectedIngredientsAvailable =>
            this.Ingredients
                .Where(ingredient => ingredient.Quantity > 0)
                .All(ingredient => ingredient.AvailabilityState == ProductExclusionState.InStock);

        /// <summary>
        /// Every selected ingredient must have an ExtraPrice, because .Value is read for each one
        /// with a quantity above 0. Unselected ingredients are filtered out first, so their price
        /// is never read.
        /// </summary>
        public decimal TotalPrice =>
            this.Ingredients
                .Where(ingredient => ingredient.Quantity > 0)
                .Sum(ingredient => ingredient.Quantity * ingredient.ExtraPrice.Value);

        public void TryIncreaseQuantity(NorratecProductExtraIngredient tappedIngredient)
        {
            // Ingredients from another section are ignored, and so are taps once the limit is
            // reached.
            if (!this.Ingredients.Contains(tappedIngredient) || !this.CanAddMore)
            {
                return;
            }

            tappedIngredient.Quantity++;
        }

        public void TryDecreaseQuantity(NorratecProductExtraIngredient tappedIngredient)
        {
            // An ingredient already at 0 is left unchanged.
            if (!this.Ingredients.Contains(tappedIngredient) || tappedIngredient.Quantity <= 0)
            {
                return;
            }

            tappedIngredient.Quantity--;
        }

        public virtual void Clear()
        {
            foreach (var ingredient in this.Ingredients)
            {
                ingredient.Quantity = 0;
            }
        }
    }
}
