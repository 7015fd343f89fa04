/*
 * Logs a FacebookEventType with an optional payload that defaults to null.
 */
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces
{
    public interface INativeFacebookEventLogger
    {
        void LogEvent(FacebookEventType eventType, string payload = null);
    }
}
