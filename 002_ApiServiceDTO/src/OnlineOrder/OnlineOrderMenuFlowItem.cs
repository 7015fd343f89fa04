namespace ApiService.DTO.OnlineOrder
{
    /// <summary>
    /// One product chosen on a page of a combo (menu flow).
    /// </summary>
    public class OnlineOrderMenuFlowItem
    {
        public int MenuFlowPageId { get; set; }

        public long PLU { get; set; }

        public string DisplayName { get; set; }

        public string DisplayDescription { get; set; }

        public decimal UnitPrice { get; set; }

        public int Quantity { get; set; }

        public decimal Value { get; set; }

        public OnlineOrderItemIngredientsChanges IngredientsChanges { get; set; }
    }
}
