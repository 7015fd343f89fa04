/*
 * Facebook contract for event logging with an optional payload and for a web login opened at a
 * given URL, awaited as a FacebookLoginResult.
 */
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface INativeFacebookService
    {
        void LogEvent(FacebookEventType eventType, string payload = null);

        Task<FacebookLoginResult> LaunchFacebookWebLoginAsync(string urlToOpen);
    }
}
