/*
 * A contact form reason text tied to one loyalty app.
 */
namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppContactFormReasonModel
    {
        public int Id { get; set; }

        public int LoyaltyAppId { get; set; }

        public string Reason { get; set; }
    }
}
