/*
 * Describes a product with its price, stock, exclusion state, size options and ingredients, using
 * the obsolete ingredient type.
 */
using ApiService.DTO.Enums;using ApiService.DTO.OnlineOrder;using System.Collections.Generic;using System;

namespace ApiService.DTO.Product
{
    /// <summary>
    /// Marked obsolete, so every use draws a compiler warning.
    /// </summary>
    [Obsolete]
    public class ProductWithIngredients
    {
        public long ProductId { get; set; }

        public long Plu { get; set; }

        public string ProductName { get; set; }

        public decimal Price { get; set; }

        public double StockQuantity { get; set; }

        public ProductExclusionState ExclusionState { get; set; }

        public IEnumerable<ProductSizeOption> ProductSizeOptions { get; set; }

        public IEnumerable<ProductIngredient> Ingredients { get; set; }
    }
}
