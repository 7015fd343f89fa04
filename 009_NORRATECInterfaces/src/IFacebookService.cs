/*
 * Facebook service contract with an Init step and event logging that takes an optional payload.
 */
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces
{
    public interface IFacebookService
    {
        void Init();
        void LogEvent(FacebookEventType eventType, string payload = null);
    }
}
