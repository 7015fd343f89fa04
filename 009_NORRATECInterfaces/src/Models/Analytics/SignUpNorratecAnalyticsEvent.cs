using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    /// <summary>
    /// Analytics event : Sign Up.
    /// </summary>
    public record SignUpNorratecAnalyticsEvent(
        string Method = null)
        : NorratecAnalyticsEventBase(AnalyticsEventType.SignUp);
}
