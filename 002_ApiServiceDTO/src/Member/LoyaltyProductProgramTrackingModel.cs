namespace ApiService.DTO.Member
{
    /// <summary>
    /// A member's progress on a buy-N-get-one program.
    /// </summary>
    public class LoyaltyProductProgramTrackingModel
    {
        public long Id { get; set; }

        public long LoyaltyProductProgramId { get; set; }

        public string Description { get; set; }

        public int Count { get; set; }

        public int Target { get; set; }
    }
}
