/*
 * Maps online-order lines and menu-flow activations to TaguchiProductModel entries, tagged
 * MenuItem or Combo, so both kinds share one product shape.
 */
using ApiService.DTO.OnlineOrder;
using NORRATEC.Interfaces.Models;
using NORRATEC.Interfaces.Models.TaguchiModels;
using System.Collections.Generic;
using System.Linq;
using static NORRATEC.Interfaces.Models.TaguchiModels.TaguchiCartItemType;

namespace NORRATEC.Mvvm.Extensions
{
    public static class TaguchiExtensions
    {
        /// <summary>
        /// A missing Value becomes 0 through GetValueOrDefault.
        /// </summary>
        public static IEnumerable<TaguchiProductModel> ToTaguchiProductModelEnumerable(this IEnumerable<OnlineOrderItemModel> source) =>
            source.Select(x => new TaguchiProductModel(x.PLU, x.Value.GetValueOrDefault(), x.Quantity, TaguchiCartItemType.MenuItem)).ToList();

        public static IEnumerable<TaguchiProductModel> ToTaguchiProductModelEnumerable(this IEnumerable<OnlineOrderMenuFlowActivation> source) =>
            source.Select(x => new TaguchiProductModel(x.MenuFlowId, x.TotalValue, x.Quantity, TaguchiCartItemType.Combo)).ToList();
    }
}
