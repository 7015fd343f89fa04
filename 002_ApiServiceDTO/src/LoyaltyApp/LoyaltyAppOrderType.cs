/*
 * Order type entry for a loyalty app, as id and description.
 */
namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppOrderType
    {
        public int Id { get; set; }

        public string Description { get; set; }
    }
}
