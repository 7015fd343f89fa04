/*
 * Forwards analytics events to a platform-specific Facebook service that Init resolves through
 * Xamarin's DependencyService.
 */
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public class FacebookService : IFacebookService
    {
        private INativeFacebookService _nativeFacebookService;

        public void Init()
        {
            _nativeFacebookService = DependencyService.Resolve<INativeFacebookService>();
        }

        public void LogEvent(FacebookEventType eventType, string payload)
        {
            // Until Init runs, the field is null and events are dropped without error.
            _nativeFacebookService?.LogEvent(eventType, payload);
        }
    }
}
