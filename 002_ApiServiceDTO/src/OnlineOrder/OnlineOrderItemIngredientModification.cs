/*
 * Represents a change to an ingredient of an order item. It carries the same tax, pricing,
 * discount and points fields as an addition, but has no quantity.
 */
using ApiService.DTO.Interfaces;
using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemIngredientModification: ITaxableItem
    {
        public long Id { get; set; }

        public long OrderItemId { get; set; }

        public long IngredientPlu { get; set; }

        public string IngredientName { get; set; }

        /// <summary>
        /// Not nullable, so an unset modifier id reads as 0 rather than null.
        /// </summary>
        public long ModifierId { get; set; }

        public string ModifierName { get; set; }

        public decimal? ExtraPrice { get; set; }

        public decimal? TaxBase { get; set; }
        
        public IEnumerable<TaxValue> Taxes { get; set; }

        public decimal? GrossValue { get; set; }

        public decimal? NettValue { get; set; }

        public decimal? SaleValueInitial { get; set; }

        public decimal? SaleValueFinal { get; set; }

        public AppliedDiscount AppliedDiscountDollars { get; set; }

        public PointsCost PointsCost { get; set; }
    }
}
