/*
 * Logs events by string id with a sequence of FirebaseAnalyticsParameter values, and sets a long
 * user id or clears it.
 */
using System.Collections.Generic;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;

namespace NORRATEC.Interfaces
{
    public interface IFirebaseAnalyticsService
    {
        void LogEvent(string eventId, IEnumerable<FirebaseAnalyticsParameter> parameters);
        void SetUserId(long userId);
        void ClearUserId();
    }
}
