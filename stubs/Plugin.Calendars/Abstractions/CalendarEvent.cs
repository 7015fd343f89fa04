// Stand-in for Plugin.Calendars (Plugin.Calendars.Abstractions.CalendarEvent): an event to put in
// a device calendar. Its callers only pass it on, so it carries no members yet.
namespace Plugin.Calendars.Abstractions
{
    public class CalendarEvent
    {
    }
}
