/*
 * Offers Init, and LogEvent, which takes a FacebookEventType and a string payload.
 */
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Interfaces
{
    public interface IFacebookEventLogger
    {
        void Init();
        void LogEvent(FacebookEventType eventType, string payload);
    }
}
