/*
 * Forwards Facebook events to the native logger only after Init has been called; events logged
 * before that are dropped without notice.
 */
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Services
{
    public class FacebookEventLogger : IFacebookEventLogger
    {
        private readonly INativeFacebookEventLogger _nativeFacebookEventLogger;

        /// <summary>
        /// Starts false and is only ever set to true by Init; nothing resets it.
        /// </summary>
        private bool _isInitialized;

        public FacebookEventLogger(INativeFacebookEventLogger nativeFacebookEventLogger)
        {
            _nativeFacebookEventLogger = nativeFacebookEventLogger;
        }

        public void Init()
        {
            _isInitialized = true;
        }

        public void LogEvent(FacebookEventType eventType, string payload)
        {
            if (!_isInitialized)
            {
                return;
            }

            _nativeFacebookEventLogger.LogEvent(eventType, payload);
        }
    }
}
