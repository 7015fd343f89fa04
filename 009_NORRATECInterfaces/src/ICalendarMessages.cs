/*
 * Settable texts for calendar permission, success and error messages.
 */
namespace NORRATEC.Interfaces
{
    public interface ICalendarMessages
    {
        string PermissionMessage { get; set; }
        string AddedToCalendarMessage { get; set; }
        string ErrorMessage { get; set; }
    }
}
