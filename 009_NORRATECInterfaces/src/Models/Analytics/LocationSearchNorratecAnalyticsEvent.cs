/*
 * Analytics event that carries the text of a location search and passes LocationSearch as its type
 * to the base record.
 */
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record LocationSearchNorratecAnalyticsEvent
    (
        string SearchText
    ) : NorratecAnalyticsEventBase(AnalyticsEventType.LocationSearch);
}
