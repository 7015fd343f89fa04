namespace ApiService.DTO.Member
{
    /// <summary>
    /// Whether a free product can be had at a location.
    /// </summary>
    public class MemberFreeProductBaseAvailabilityModel
    {
        public long FreeProductId { get; set; }

        public bool IsAvailable { get; set; }
    }
}
