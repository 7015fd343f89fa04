/*
 * Sends exceptions to App Center Crashes, but only while the configuration's App Center flag is
 * on, and it reads the flag on every call. The text overload turns an optional text and file name
 * into one attachment and passes it to the params overload. The params overload checks the flag
 * again and calls Crashes.TrackError.
 */
using System.Collections.Generic;
using NORRATEC.Logging.Abstractions;
using Microsoft.AppCenter.Crashes;

namespace NORRATEC.Logging
{
    public class AppCenterCrashSink : IErrorSink
    {
        private readonly ILoggingConfiguration _loggingConfiguration;

        public AppCenterCrashSink(ILoggingConfiguration loggingConfiguration) =>
            _loggingConfiguration = loggingConfiguration;

        public void TrackError(
            System.Exception exception, IDictionary<string, string>? properties = null,
            string? errorAttachmentLogText = null, string? errorAttachmentLogFileName = null)
        {
            if (!_loggingConfiguration.IsAppCenterLoggingEnabled)
            {
                return;
            }

            ErrorAttachmentLog attachment = null;
            // An attachment is built if either the text or the file name is non-empty, so text "x"
            // with a null name still attaches.
            if (!(string.IsNullOrEmpty(errorAttachmentLogText) && string.IsNullOrEmpty(errorAttachmentLogFileName)))
            {
                attachment = ErrorAttachmentLog.AttachmentWithText(errorAttachmentLogText,
                    errorAttachmentLogFileName);
            }

            // The argument is typed as a single ErrorAttachmentLog, so C# wraps it in a
            // one-element array, even when it is null.
            TrackError(exception, properties, attachment);
        }

        public void TrackError(
            System.Exception exception, IDictionary<string,
                string>? properties = null,
            params ErrorAttachmentLog[] attachments)
        {
            // This check also covers callers that use this overload directly.
            if (_loggingConfiguration.IsAppCenterLoggingEnabled)
            {
                Crashes.TrackError(exception, properties, attachments);
            }
        }
    }
}
