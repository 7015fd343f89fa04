/*
 * A virtual brand of a loyalty app, as id and name.
 */
namespace ApiService.DTO.LoyaltyApp
{
    public class LoyaltyAppVirtualBrandModel
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
