/*
 * A location identified by number and paired with a time zone identifier.
 */
namespace NORRATEC.Interfaces
{
    public interface ILocationModel
    {
        int LocationNo { get; }

        string TimeZoneId { get; }

    }
}
