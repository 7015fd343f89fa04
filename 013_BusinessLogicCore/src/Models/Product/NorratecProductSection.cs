/*
 * Represents one titled section of a recipe. It is built either from a default-ingredient group,
 * which allows a single choice (MaxCount 1), or from a named optional group, whose MaxCount is
 * null when no positive limit is given. The selected ingredients and the total price are cached
 * and recomputed after each change through RefreshProperties, so quantities must be changed
 * through the section's methods for the cache to stay current. With MaxCount 1 an increase
 * replaces the current choice; otherwise it adds one unit until the summed quantity reaches
 * MaxCount. Copies clone each ingredient with the same isFree flag and rebuild the cache.
 */
namespace BusinessLogic.Core.Models.Product
{
    using System.Collections.Generic;
    using System.Linq;
    using ApiService.DTO.Enums;
    using ApiService.DTO.Product;
    using NORRATEC.Extensions.BaseObjects;
    using NORRATEC.Extensions.Collections;

    public abstract class NorratecProductSection : NotifyPropertyChanged
    {
        /// <summary>
        /// Holds the ingredients whose quantity is above 0 as of the last refresh; it is read by
        /// the multi-select limit check.
        /// </summary>
        private IReadOnlyList<NorratecProductIngredient> _selectedIngredients;
        private decimal _totalPrice;

        protected NorratecProductSection(ProductRecipeDefaultIngredientModel ingredientsGroup)
        {
            this.SectionType = Enums.NorratecProductSectionType.Default;
            // Only this constructor sets IsRequired, so sections built from optional groups report
            // false.
            this.IsRequired = ingredientsGroup.IsRequired;
            this.Title = ingredientsGroup.DisplayName;
            this.MaxCount = 1;

            // A null Options list gives an empty section; CreateIngredient runs before the
            // subclass constructor body.
            this.Ingredients = ingredientsGroup.Options?.Select(this.CreateIngredient).ToReadOnlyList() ?? new List<NorratecProductIngredient>();

            // Calls the private refresh, not the virtual one, so a subclass override does not run
            // before the subclass is constructed.
            this.InternalRefreshProperties();
        }

        protected NorratecProductSection(ProductRecipeOptionalIngredientGroupModel ingredientsGroup)
        {
            this.SectionType = Enums.NorratecProductSectionType.Optional;
            this.Title = ingredientsGroup.DisplayName;
            // A missing or non-positive limit becomes null, which means no limit: 0 gives null and
            // 3 stays 3.
            this.MaxCount = ingredientsGroup.MaxCount > 0 ? ingredientsGroup.MaxCount : null;
            this.Ingredients = ingredientsGroup.Options?.Select(this.CreateIngredient).ToReadOnlyList() ?? new List<NorratecProductIngredient>();

            this.InternalRefreshProperties();
        }

        protected NorratecProductSection(NorratecProductSection section, bool isFree)
        {
            this.SectionType = section.SectionType;
            this.IsRequired = section.IsRequired;
            this.Ingredients = section
                .Ingredients.Select(ingredient => ingredient.Copy(isFree))
                .ToReadOnlyList();
            this.Title = section.Title;
            this.MaxCount = section.MaxCount;
            this.IsRequired = section.IsRequired;

            this.InternalRefreshProperties();
        }

        public abstract NorratecProductSection Copy(bool isFree);

        protected abstract NorratecProductIngredient CreateIngredient(ProductRecipeDefaultIngredientOptionModel option);

        protected abstract NorratecProductIngredient CreateIngredient(ProductRecipeOptionalIngredientGroupOptionModel option);


        public Enums.NorratecProductSectionType SectionType { get; }

        public IReadOnlyList<NorratecProductIngredient> Ingredients { get; }

        public string Title { get; }

        public int? MaxCount { get; }

        public bool IsRequired { get; }

        public bool AreAllSelectedIngredientsAvailable =>
            this.Ingredients
                .Where(ingredient => ingredient.Quantity > 0)
                .All(ingredient => ingredient.AvailabilityState == ProductExclusionState.InStock);

        public IReadOnlyList<NorratecProductIngredient> SelectedIngredients
        {
            get => this._selectedIngredients;
            private set => this.SetProperty(ref this._selectedIngredients, value);
        }

        public decimal TotalPrice
        {
            get => this._totalPrice;
            private set => this.SetProperty(ref this._totalPrice, value);
        }

        public void IncreaseIngredientQuantity(NorratecProductIngredient ingredient)
        {
            if (!this.Ingredients.Contains(ingredient))
            {
                return;
            }

            // Only a limit of exactly 1 gives replace-the-choice behaviour; a null limit or a
            // larger one takes the multi-select path.
            if (this.MaxCount == 1)
            {
                this.IncreaseSingleSelectIngredient(ingredient);
            }
            else
            {
                this.IncreaseMultiSelectIngredient(ingredient);
            }

            this.RefreshProperties();
        }

        public void DecreaseIngredientQuantity(NorratecProductIngredient ingredient)
        {
            if (!this.Ingredients.Contains(ingredient))
            {
                return;
            }

            // There is nothing to remove at 0, and this early return also skips the refresh.
            if (ingredient.Quantity == 0)
            {
                return;
            }

            ingredient.Quantity--;

            this.RefreshProperties();
        }

        /// <summary>
        /// Toggling does not check MaxCount: a selected ingredient drops to 0, and an unselected
        /// one becomes the only selection, which clears all others even in a multi-select section.
        /// </summary>
        public void ToggleIngredient(NorratecProductIngredient ingredient)
        {
            if (!this.Ingredients.Contains(ingredient))
            {
                return;
            }

            if (ingredient.Quantity > 0)
            {
                ingredient.Quantity = 0;
            }
            else
            {
                this.IncreaseSingleSelectIngredient(ingredient);
            }

            this.RefreshProperties();
        }

        /// <summary>
        /// Refreshes the cache, so SelectedIngredients and TotalPrice follow the reset.
        /// </summary>
        public virtual void Reset()
        {
            foreach (var productIngredient in this.Ingredients)
            {
                productIngredient.Reset();
            }

            this.RefreshProperties();
        }

        protected virtual void RefreshProperties()
        {
            this.InternalRefreshProperties();
        }

        private void InternalRefreshProperties()
        {
            this.SelectedIngredients = this.Ingredients.Where(ingredient => ingredient.Quantity > 0).ToReadOnlyList();
            // Each selected ingredient must have a Price, because .Value is read for it. Example:
            // quantities 2 and 1 at prices 1.50 and 0.80 give 3.80.
            this.TotalPrice = this.SelectedIngredients
                .Where(ingredient => ingredient.Quantity > 0)
                .Sum(ingredient => ingredient.Quantity * ingredient.Price.Value);
        }

        private void IncreaseSingleSelectIngredient(NorratecProductIngredient ingredient)
        {
            // An ingredient already at 1 is left as it is, so tapping it again changes nothing.
            if (ingredient.Quantity == 1)
            {
                return;
            }

            foreach (var ingredientToReset in this.Ingredients)
            {
                // Every other ingredient is set to 0, so at most one remains selected.
                ingredientToReset.Quantity = ingredientToReset == ingredient ? 1 : 0;
            }
        }

        private void IncreaseMultiSelectIngredient(NorratecProductIngredient ingredient)
        {
            // Reads the cached SelectedIngredients, so it depends on the refresh after the
            // previous change. A null MaxCount makes the comparison false, so there is no limit.
            // Example: with MaxCount 3, selected quantities 2 and 1 block another unit.
            if (this.MaxCount > 0 &&
                this.SelectedIngredients.Sum(selectedIngredient => selectedIngredient.Quantity) ==
                this.MaxCount)
            {
                return;
            }

            ingredient.Quantity++;
        }
    }
}
