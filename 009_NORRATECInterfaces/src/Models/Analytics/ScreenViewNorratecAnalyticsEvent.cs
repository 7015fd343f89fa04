using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// Analytics event : Screen View.
    /// </summary>
    public record ScreenViewNorratecAnalyticsEvent(
        string ScreenName,
        string ScreenClass) 
        : NorratecAnalyticsEventBase(AnalyticsEventType.ScreenView);
}
