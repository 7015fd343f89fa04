/*
 * Holds one extra ingredient that can be added in a chosen quantity, built from an optional-group
 * option in the API DTOs or copied from another instance. Copies made with isFree set the extra
 * price to zero but keep the chosen quantity, so a free copy of a configured item keeps its
 * choices.
 */
namespace BusinessLogic.Core.Models.Product
{
    using ApiService.DTO.Enums;
    using ApiService.DTO.Product;
    using NORRATEC.Extensions.BaseObjects;

    public abstract class NorratecProductExtraIngredient : NotifyPropertyChanged
    {
        private int _quantity;

        protected NorratecProductExtraIngredient(ProductRecipeOptionalIngredientGroupOptionModel ingredient)
        {
            this.Plu = ingredient.IngredientPlu;
            this.Name = ingredient.IngredientName;
            this.ExtraPrice = ingredient.ExtraPrice;
            this.AvailabilityState = ingredient.ExclusionState;
        }

        protected NorratecProductExtraIngredient(NorratecProductExtraIngredient ingredient, bool isFree = false)
        {
            this.Plu = ingredient.Plu;
            this.Name = ingredient.Name;
            this.ExtraPrice = isFree ? 0 : ingredient.ExtraPrice;
            this.AvailabilityState = ingredient.AvailabilityState;
            // The copy carries over the quantity already chosen, while the DTO constructor leaves
            // it at 0.
            this.Quantity = ingredient.Quantity;
        }

        public abstract NorratecProductExtraIngredient Copy(bool isFree);

        public long Plu { get; }

        public string Name { get; }

        public decimal? ExtraPrice { get; }

        public ProductExclusionState AvailabilityState { get; }

        public int Quantity
        {
            get => this._quantity;
            set
            {
                // Negative values are ignored rather than clamped, so decrementing from 0 leaves
                // the quantity at 0.
                if (value < 0)
                {
                    return;
                }

                this.SetProperty(ref this._quantity, value);
            }
        }
    }
}
