/*
 * Analytics event with no data beyond its kind; its parameterless constructor passes DeleteAccount
 * to the base record.
 */
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces.Models.Analytics
{
    public record DeleteAccountNorratecAnalyticsEvent : NorratecAnalyticsEventBase
    {
        public DeleteAccountNorratecAnalyticsEvent()
            : base(AnalyticsEventType.DeleteAccount)
        {
        }
    }
}
