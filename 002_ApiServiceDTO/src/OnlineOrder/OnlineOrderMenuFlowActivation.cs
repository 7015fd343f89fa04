using System.Collections.Generic;

namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// A combo (menu flow) in an online order with the products chosen on its pages.
    /// </summary>
    public class OnlineOrderMenuFlowActivation
    {
        public int MenuFlowId { get; set; }

        public string DisplayName { get; set; }

        public string DisplayDescription { get; set; }

        public int Quantity { get; set; }

        public decimal UnitPrice { get; set; }

        public decimal Value { get; set; }

        /// <summary>
        /// Value of the combo with all its items, as priced by the backend.
        /// </summary>
        public decimal TotalValue { get; set; }

        public IEnumerable<OnlineOrderMenuFlowItem> MenuFlowItems { get; set; }

        public string SpecialInstructions { get; set; }

        public int? BrandId { get; set; }
    }
}
