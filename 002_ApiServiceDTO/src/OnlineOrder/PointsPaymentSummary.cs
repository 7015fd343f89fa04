/*
 * Points used, the value they paid and the points balance.
 */
namespace ApiService.DTO.OnlineOrder
{
    public class PointsPaymentSummary
    {
        public decimal PointsUsed { get; set; }

        public decimal ValuePaid { get; set; }

        public decimal PointsBalance { get; set; }
    }
}
