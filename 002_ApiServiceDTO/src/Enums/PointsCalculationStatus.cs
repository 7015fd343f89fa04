/*
 * Result of a points calculation; zero means the calculation was omitted, not that it failed.
 */
namespace ApiService.DTO.Enums
{
    public enum PointsCalculationStatus
    {
        PointsCalculationOmitted = 0,
        Success = 1,
        Failure = 2,
    }
}
