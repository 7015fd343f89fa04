/*
 * Sets or clears the user id, logs either a NorratecAnalyticsEventBase or a raw event id with
 * parameters, and starts screen tracking.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces
{
    public interface INorratecAnalyticsService
    {
        void SetUserId(long userId);
        void ClearUserId();
        void LogEvent(NorratecAnalyticsEventBase analyticsEvent);
        void LogEvent(string eventId, IEnumerable<FirebaseAnalyticsParameter> parameters);
        void StartScreenTracking();
    }
}
