/*
 * Describes a product ingredient with its mode, extra price, modifiers, swaps, display group and
 * display order.
 */
using ApiService.DTO.Enums;using System;using System.Collections.Generic;

namespace ApiService.DTO.Product
{
    /// <summary>
    /// Obsolete makes the compiler warn wherever this type is used.
    /// </summary>
    [Obsolete]
    public class ProductIngredient
    {
        public long IngredientPlu { get; set; }

        public string IngredientName { get; set; }

        public IngredientMode IngredientMode { get; set; }

        public decimal? ExtraPrice { get; set; }

        public IEnumerable<IngredientModifier> Modifiers { get; set; }

        public IEnumerable<IngredientSwap> Swaps { get; set; }

        public int? IngredientDisplayGroupId { get; set; }

        public string IngredientDisplayGroupName { get; set; }

        public ProductExclusionState ExclusionState { get; set; }

        public int DisplayIndex { set; get; }
    }
}
