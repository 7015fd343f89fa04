/*
 * Maps menu flow products one to one onto online-order item DTOs, lazily, keeping each item's
 * parent page id so it can be grouped by page.
 */
using System.Collections.Generic;
using System.Linq;
using ApiService.DTO.OnlineOrder;
using BusinessLogic.Core.Models.MenuFlow;

namespace BusinessLogic.Core.Extensions
{
    public static class NorratecMenuFlowProductExtensions
    {
        public static IEnumerable<OnlineOrderMenuFlowItem> ToOnlineOrderMenuFlowItems(
            this IEnumerable<NorratecMenuFlowProduct> menuFlowProducts)
        {
            return menuFlowProducts.Select(menuFlowProduct => menuFlowProduct.ToOnlineOrderMenuFlowItem());
        }

        private static OnlineOrderMenuFlowItem ToOnlineOrderMenuFlowItem(this NorratecMenuFlowProduct menuFlowProduct)
        {
            // Value comes from TotalPrice rather than Price times Quantity; IngredientsChanges is
            // computed from ProductWithIngredients only for customisable products and is null
            // otherwise.
            return new OnlineOrderMenuFlowItem()
            {
                MenuFlowPageId = menuFlowProduct.ParentPageId,
                PLU = menuFlowProduct.Plu,
                DisplayName = menuFlowProduct.Name,
                DisplayDescription = menuFlowProduct.Description,
                UnitPrice = menuFlowProduct.Price,
                Quantity = menuFlowProduct.Quantity,
                Value = menuFlowProduct.TotalPrice,
                IngredientsChanges = menuFlowProduct.CanCustomize
                    ? menuFlowProduct.ProductWithIngredients.GetOnlineOrderItemIngredientsChanges()
                    : null
            };
        }
    }
}
