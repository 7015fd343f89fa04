/*
 * Points outcome: a status and a nullable earned amount.
 */
using ApiService.DTO.Enums;

namespace ApiService.DTO.OnlineOrder
{
    public class PointsCalculationResult
    {
        public PointsCalculationStatus Status { get; set; }

        public decimal? PointsEarned { get; set; }
    }
}
