/*
 * Adds a Plugin.Calendars CalendarEvent asynchronously, with texts taken from the given
 * ICalendarMessages.
 */
using Plugin.Calendars.Abstractions;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface ICalendarService
    {
        Task AddToCalendarAsync(CalendarEvent calendarEvent, ICalendarMessages calendarMessages);
    }
}
