using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces.Models.Analytics.Abstractions
{
    /// <summary>
    /// Record of <see cref="NorratecAnalyticsEventBase"/>.
    /// </summary>
    public abstract record NorratecAnalyticsEventBase(AnalyticsEventType EventType);
}
