using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// A single product line of an online order.
    /// </summary>
    public class OnlineOrderItemModel
    {
        public long Id { get; set; }

        public long PLU { get; set; }

        public string DisplayName { get; set; }

        public string DisplayDescription { get; set; }

        public decimal UnitPrice { get; set; }

        public int Quantity { get; set; }

        /// <summary>
        /// Line value, null until priced.
        /// </summary>
        public decimal? Value { get; set; }

        public string SpecialInstructions { get; set; }

        public int? BrandId { get; set; }

        public OnlineOrderItemIngredientsChanges IngredientsChanges { get; set; }
    }
}
