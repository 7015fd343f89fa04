/*
 * Contract for items that carry tax data: initial and final sale values, tax base, read-only gross
 * and nett values, the applied taxes and a dollar discount.
 */
using ApiService.DTO.OnlineOrder;
using System.Collections.Generic;

namespace ApiService.DTO.Interfaces
{
    public interface ITaxableItem
    {
        decimal? SaleValueInitial { get; set; }

        decimal? SaleValueFinal { get; set; }

        decimal? TaxBase { get; set; }

        decimal? GrossValue { get; }

        decimal? NettValue { get; }

        IEnumerable<TaxValue> Taxes { get; set; }

        AppliedDiscount AppliedDiscountDollars { get; set; }
    }
}
