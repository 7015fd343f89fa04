/*
 * Analytics event that carries the text of an online menu search and passes OnlineMenuSearch as
 * its type to the base.
 */
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record OnlineMenuSearchNorratecAnalyticsEvent
    (
        string SearchText
    ) : NorratecAnalyticsEventBase(AnalyticsEventType.OnlineMenuSearch);
}
