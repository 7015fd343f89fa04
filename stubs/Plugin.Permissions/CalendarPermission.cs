// Stand-in for Plugin.Permissions (CalendarPermission): access to the device calendars.
namespace Plugin.Permissions
{
    public class CalendarPermission : BasePermission
    {
    }
}
