namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// A product or combo a promotion points to.
    /// </summary>
    public class LoyaltyAppPromotionItemModel
    {
        public int Id { get; set; }

        public long? ProductId { get; set; }

        public int? MenuFlowId { get; set; }
    }
}
