/*
 * Applies a price-change rule to a decimal price: subtract a fixed amount, replace the price,
 * subtract a percentage, or keep it as it is. A missing change value counts as zero.
 */
using ApiService.DTO.Enums;
using System;

namespace BusinessLogic.Core.Extensions
{
    public static class DecimalExtensions
    {
        public static decimal RecalculateUsingPriceChangeValue(this decimal toRecalculate, PriceChangeMode priceChangeMode, decimal? priceChangeValue)
        {
            switch (priceChangeMode)
            {
                case PriceChangeMode.Dollar:
                    return toRecalculate - (priceChangeValue ?? 0);
                case PriceChangeMode.NewDollar:
                    // NewDollar ignores the input price, so a null change value yields a price of
                    // 0.
                    return (priceChangeValue ?? 0);
                case PriceChangeMode.Percentage:
                    // Example: a price of 20 with a value of 10 gives 20 - 20 * 10 / 100 = 18.
                    return toRecalculate - (toRecalculate * (priceChangeValue ?? 0) / 100);
                case PriceChangeMode.NoChange:
                    return toRecalculate;
                default:
                    throw new ArgumentOutOfRangeException(nameof(priceChangeMode), $"{priceChangeMode} is not supported");
            }
        }
    }
}
