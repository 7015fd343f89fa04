// Stand-in for Plugin.Calendars (CrossCalendars): the device's calendars, kept in memory. This
// machine has none until a test adds one to Calendars.
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Calendars.Abstractions;

namespace Plugin.Calendars
{
    public static class CrossCalendars
    {
        public static ICalendars Current { get; } = new DeviceCalendars();
    }

    public class DeviceCalendars : ICalendars
    {
        public List<Calendar> Calendars { get; } = new List<Calendar>();

        public Task<IList<Calendar>> GetCalendarsAsync() =>
            Task.FromResult<IList<Calendar>>(Calendars.ToArray());

        public Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent)
        {
            if (!calendar.Events.Contains(calendarEvent))
            {
                calendar.Events.Add(calendarEvent);
            }

            return Task.CompletedTask;
        }
    }
}
