/*
 * Login analytics event with no data of its own beyond the Login type passed to the base.
 */
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record LoginNorratecAnalyticsEvent() : NorratecAnalyticsEventBase(AnalyticsEventType.Login);
}
