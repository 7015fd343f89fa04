/*
 * Analytics event for opening the online menu, holding a location number, an order type id and a
 * pick-up time.
 */
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// SelectedPickUpTime defaults to null, so callers can create the event with only the two
    /// numbers.
    /// </summary>
    public record OnlineMenuOpenedNorratecAnalyticsEvent
    (
        int LocationNo,
        int OrderTypeId,
        string SelectedPickUpTime = null
    ) : NorratecAnalyticsEventBase(AnalyticsEventType.OnlineMenuOpened);
}
