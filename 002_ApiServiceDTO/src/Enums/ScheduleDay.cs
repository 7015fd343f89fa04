/*
 * Schedule days from Sunday at 0 to Saturday at 6, the same numbering as System.DayOfWeek, with
 * Everyday as 7.
 */
namespace ApiService.DTO.Enums
{
    public enum ScheduleDay
    {
        Sunday,
        Monday,
        Tuesday,
        Wednesday,
        Thursday,
        Friday,
        Saturday,
        Everyday
    }
}
