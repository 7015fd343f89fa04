namespace ApiService.DTO.LoyaltyApp
{
    /// <summary>
    /// A country the app accepts phone numbers from; PhonePrefix is its dialing code.
    /// </summary>
    public class LoyaltyAppCountryAssignmentModel
    {
        public int CountryId { get; set; }

        public int PhonePrefix { get; set; }

        public bool IsDefault { get; set; }
    }
}
