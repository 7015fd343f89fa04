/*
 * Extension methods copy a product ingredient or extra ingredient into the order DTOs for
 * removals, swaps and additions, and into the favourite-item addition model. Each builds a new
 * object from the ingredient's own fields with no checks, so a null ingredient fails on the first
 * property read.
 */
using ApiService.DTO.FavoriteOrders;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.Product;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecProductIngredientExtensions
    {
        /// <summary>
        /// A removal carries only the PLU and the name, with no price or quantity.
        /// </summary>
        public static OnlineOrderItemIngredientRemoval ToOnlineOrderItemIngredientRemoval(this NorratecProductIngredient ingredient)
        {
            return new OnlineOrderItemIngredientRemoval
            {
                IngredientPlu = ingredient.Plu,
                IngredientName = ingredient.Name
            };
        }

        /// <summary>
        /// The selected ingredient takes the place of the section's default one.
        /// </summary>
        public static OnlineOrderItemIngredientSwap ToOnlineOrderItemIngredientSwap(this NorratecProductIngredient selectedIngredient,
            NorratecProductIngredient replacedIngredient)
        {
            // OldPlu comes from the replaced default and everything else from the selected
            // ingredient, including ExtraPrice, which is its full Price rather than a difference
            // between the two.
            return new OnlineOrderItemIngredientSwap
            {
                OldPlu = replacedIngredient.Plu,
                NewPlu = selectedIngredient.Plu,
                IngredientName = selectedIngredient.Name,
                ExtraPrice = selectedIngredient.Price
            };
        }

        public static OnlineOrderItemIngredientAddition ToOnlineOrderItemIngredientAddition(this NorratecProductIngredient ingredient)
        {
            return new OnlineOrderItemIngredientAddition
            {
                IngredientPlu = ingredient.Plu,
                IngredientName = ingredient.Name,
                ExtraPrice = ingredient.Price,
                Qty = ingredient.Quantity
            };
        }

        /// <summary>
        /// Unlike the ingredient overload, the price comes from ExtraPrice instead of Price.
        /// </summary>
        public static OnlineOrderItemIngredientAddition ToOnlineOrderItemIngredientAddition(this NorratecProductExtraIngredient extraIngredient)
        {
            return new OnlineOrderItemIngredientAddition
            {
                IngredientPlu = extraIngredient.Plu,
                IngredientName = extraIngredient.Name,
                ExtraPrice = extraIngredient.ExtraPrice,
                Qty = extraIngredient.Quantity
            };
        }

        /// <summary>
        /// Keeps only the PLU and the quantity; this model holds no name or price.
        /// </summary>
        public static MemberFavouriteItemAdditionModel ToMemberFavouriteItemAdditionModel(this NorratecProductIngredient ingredient)
        {
            return new MemberFavouriteItemAdditionModel
            {
                IngredientPlu = ingredient.Plu,
                Qty = ingredient.Quantity
            };
        }
    }
}
