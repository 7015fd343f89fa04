/*
 * Models one ingredient in a recipe section. It is built from a default-ingredient option, from an
 * optional-group option, or copied from another instance. Default options start with quantity 1
 * only when they are marked default and are in stock; optional options start at 0. The source DTO
 * is kept in one of two protected fields, chosen by the constructor. Reset applies the same
 * starting rule again from the stored IsDefault and AvailabilityState.
 */
namespace BusinessLogic.Core.Models.Product
{
    using ApiService.DTO.Enums;
    using ApiService.DTO.Product;
    using NORRATEC.Extensions.BaseObjects;

    public abstract class NorratecProductIngredient : NotifyPropertyChanged
    {
        /// <summary>
        /// Each DTO constructor sets one of these two fields and leaves the other null, and the
        /// copy constructor sets neither.
        /// </summary>
        protected readonly ProductRecipeDefaultIngredientOptionModel
            _cleanDefaultProductIngredientOption;
        protected readonly ProductRecipeOptionalIngredientGroupOptionModel
            _cleanOptionalProductIngredientOption;

        private int _quantity;

        protected NorratecProductIngredient(ProductRecipeDefaultIngredientOptionModel ingredient)
        {
            this._cleanDefaultProductIngredientOption = ingredient;
            this.Plu = ingredient.IngredientPlu;
            this.IngredientProductId = ingredient.IngredientProductId;
            this.Name = ingredient.IngredientName;
            this.IsDefault = ingredient.IsDefault;
            this.Price = ingredient.ExtraPrice;
            // A missing value becomes 0 before the cast to int.
            this.Kilojoules = (int)ingredient.Kilojoules.GetValueOrDefault();
            // Example: an ingredient with IsDefault true whose state is anything but InStock
            // starts at 0, so an unavailable default is not preselected.
            this.Quantity =
                ingredient.IsDefault &&
                ingredient.ExclusionState == ProductExclusionState.InStock ?
                1 :
                0;
            this.AvailabilityState = ingredient.ExclusionState;
        }

        /// <summary>
        /// IsDefault and Kilojoules are not set here, so optional ingredients report false and 0,
        /// and their Quantity starts at 0.
        /// </summary>
        protected NorratecProductIngredient(ProductRecipeOptionalIngredientGroupOptionModel ingredient)
        {
            this._cleanOptionalProductIngredientOption = ingredient;
            this.Plu = ingredient.IngredientPlu;
            this.IngredientProductId = ingredient.IngredientProductId;
            this.Name = ingredient.IngredientName;
            this.Price = ingredient.ExtraPrice;
            this.AvailabilityState = ingredient.ExclusionState;
        }

        protected NorratecProductIngredient(NorratecProductIngredient ingredient, bool isFree = false)
        {
            this.Plu = ingredient.Plu;
            this.IngredientProductId = ingredient.IngredientProductId;
            this.Name = ingredient.Name;
            this.IsDefault = ingredient.IsDefault;
            this.Price = ingredient.Price;
            this.Kilojoules = ingredient.Kilojoules;

            // For free copies this assignment sets the price to 0, while quantity and availability
            // still carry over from the source.
            this.Price = isFree ? 0 : ingredient.Price;
            this.Quantity = ingredient.Quantity;
            this.AvailabilityState = ingredient.AvailabilityState;
        }

        public abstract NorratecProductIngredient Copy(bool isFree);

        public long IngredientProductId { get; }

        public long Plu { get; }

        public string Name { get; }

        public bool IsDefault { get; }

        public decimal? Price { get; }

        public int Kilojoules { get; }

        public ProductExclusionState AvailabilityState { get; }


        public int Quantity
        {
            get => this._quantity;
            set
            {
                // Negative values are ignored without notice, which keeps the quantity at 0 or
                // above.
                if (value < 0)
                {
                    return;
                }

                this.SetProperty(ref this._quantity, value);
            }
        }

        public void Reset()
        {
            // As at construction, a default ingredient that is out of stock comes back unselected.
            this.Quantity = this.IsDefault && this.AvailabilityState == ProductExclusionState.InStock ? 1 : 0;
        }
    }
}
