/*
 * Three states of a location, from open through closing soon to closed.
 */
namespace BusinessLogic.Interfaces.Enums
{
    public enum LocationStatus
    {
        Open,
        ClosingSoon,
        Closed
    }
}
