// Stand-in for Microsoft.AppCenter.Crashes.Crashes (App Center crash reporting, an outside
// service). Nothing is sent anywhere: each tracked error is recorded in memory with what it was
// given, so the host and tests can read it back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.AppCenter.Crashes
{
    public static class Crashes
    {
        private static readonly object SyncRoot = new object();
        private static readonly List<TrackedError> Errors = new List<TrackedError>();

        public static IReadOnlyList<TrackedError> TrackedErrors
        {
            get { lock (SyncRoot) return Errors.ToArray(); }
        }

        public static void TrackError(Exception exception, IDictionary<string, string> properties = null, params ErrorAttachmentLog[] attachments)
        {
            var error = new TrackedError(
                exception,
                properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties),
                (attachments ?? Array.Empty<ErrorAttachmentLog>()).Where(attachment => attachment != null).ToArray());

            lock (SyncRoot)
            {
                Errors.Add(error);
            }
        }
    }

    /// <summary>
    /// One error given to the stand-in.
    /// </summary>
    public sealed class TrackedError
    {
        public TrackedError(Exception exception, IReadOnlyDictionary<string, string> properties, IReadOnlyList<ErrorAttachmentLog> attachments)
        {
            Exception = exception;
            Properties = properties;
            Attachments = attachments;
        }

        public Exception Exception { get; }

        public IReadOnlyDictionary<string, string> Properties { get; }

        public IReadOnlyList<ErrorAttachmentLog> Attachments { get; }
    }
}
