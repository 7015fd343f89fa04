// Stand-in for Plugin.Calendars (Plugin.Calendars.Abstractions.Calendar): a device calendar and
// the events put in it.
using System.Collections.Generic;

namespace Plugin.Calendars.Abstractions
{
    public class Calendar
    {
        public bool CanEditEvents { get; set; }

        public IList<CalendarEvent> Events { get; } = new List<CalendarEvent>();
    }
}
