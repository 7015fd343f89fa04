/*
 * Period lengths; Default is an alias of Day, and both are zero.
 */
namespace ApiService.DTO.Enums
{
    public enum DurationEnum
    {
        Day,
        Week,
        Month,
        Default = Day,
    }
}
