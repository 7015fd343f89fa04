/*
 * Points redeemed from one points pool and their value.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class PointsRedeemedModel
    {
        public int PointsPoolId { get; set; }

        public decimal PointsRedeemed { get; set; }

        public decimal Value { get; set; }
    }
}
