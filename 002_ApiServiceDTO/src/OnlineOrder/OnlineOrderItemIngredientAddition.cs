/*
 * Represents an ingredient added to an order item. It carries an extra price, a decimal quantity,
 * tax and pricing values, before/after discount-dollars amounts and a points cost, and is exposed
 * through ITaxableItem.
 */
using ApiService.DTO.Interfaces;using System;using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    public class OnlineOrderItemIngredientAddition : ITaxableItem
    {
        public long Id { get; set; }

        public long OrderItemId { get; set; }

        public long IngredientPlu { get; set; }

        public string IngredientName { get; set; }

        /// <summary>
        /// Nullable here, unlike on the modification model, so an addition may carry no modifier
        /// id.
        /// </summary>
        public long? ModifierId { get; set; }

        public string ModifierName { get; set; }

        public decimal? ExtraPrice { get; set; }

        public decimal Qty { get; set; }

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
