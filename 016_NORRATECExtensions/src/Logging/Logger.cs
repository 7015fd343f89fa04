/*
 * Reports each exception to the console when a debugger is attached, to App Center crash tracking
 * with network details and a stack-trace attachment when enabled, then to the static ErrorLogged
 * event's subscribers.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;

namespace NORRATEC.Extensions.Logging
{
    public class Logger : Interfaces.ILogger
    {
        public static event EventHandler<ErrorEventArgs> ErrorLogged;

        /// <summary>
        /// Evaluated once per instance at construction: off if a debugger is attached then, on
        /// otherwise.
        /// </summary>
        public bool IsAppCenterLoggingEnabled { get; set; } = !System.Diagnostics.Debugger.IsAttached;

        public void Log(Exception ex)
        {
            if (System.Diagnostics.Debugger.IsAttached)
            {
                Console.WriteLine($"[NORRATEC][Error]\t{ex.ToString()}");
            }

            if (IsAppCenterLoggingEnabled)
            {
                Crashes.TrackError(
                    ex,
                    GenerateLogData(),
                    new ErrorAttachmentLog[] { ErrorAttachmentLog.AttachmentWithText(ex.StackTrace, $"StackTrace_{Guid.NewGuid()}.txt") });
            }

            // Raised whatever the flag; static, so subscribers hear errors from every Logger
            // instance.
            ErrorLogged?.Invoke(this, new ErrorEventArgs(ex));
        }

        private IDictionary<string, string> GenerateLogData()
        {
            return new Dictionary<string, string>
            {
                { "ConnectionType", Connectivity.NetworkAccess.ToString() },
                { "ConnectionProfile", this.GetConnectionProfile() }
            };
        }

        private string GetConnectionProfile()
        {
            // Yields "Unknown" when the profile list is null or empty, otherwise the name of the
            // highest enum value among current profiles.
            return !Connectivity.ConnectionProfiles?.Any() ?? true
                ? "Unknown"
                : ConnectionProfiles[Connectivity.ConnectionProfiles.Max()];
        }

        /// <summary>
        /// Maps each ConnectionProfile value to its enum name, built once per type.
        /// </summary>
        private static Dictionary<ConnectionProfile, string> ConnectionProfiles { get; } =
            Enum
            .GetValues(typeof(ConnectionProfile))
            .Cast<ConnectionProfile>()
            .ToDictionary<ConnectionProfile, ConnectionProfile, string>(
                x => x, x => Enum.GetName(x.GetType(), x));
    }
}
