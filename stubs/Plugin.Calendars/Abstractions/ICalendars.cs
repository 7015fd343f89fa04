// Stand-in for Plugin.Calendars (Plugin.Calendars.Abstractions.ICalendars): the calendar calls the
// services make.
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Plugin.Calendars.Abstractions
{
    public interface ICalendars
    {
        Task<IList<Calendar>> GetCalendarsAsync();

        Task AddOrUpdateEventAsync(Calendar calendar, CalendarEvent calendarEvent);
    }
}
