/*
 * Reports exceptions in three steps. It prints them to the console when a debugger is attached. It
 * then sends them to App Center Crashes with two connectivity properties and a stack trace text
 * attachment. Finally it raises the static ErrorLogged event for any subscribers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NORRATEC.Interfaces;
using Microsoft.AppCenter.Crashes;
using Xamarin.Essentials;

namespace NORRATEC.Core
{
    public class Logger : ILogger
    {
        public static event EventHandler<ErrorEventArgs> ErrorLogged;

        /// <summary>
        /// Built once from every ConnectionProfile value, mapping each value to its enum name.
        /// </summary>
        private static Dictionary<ConnectionProfile, string> ConnectionProfiles { get; } = Enum
            .GetValues(typeof(ConnectionProfile)).Cast<ConnectionProfile>()
            .ToDictionary(x => x, x => Enum.GetName(x.GetType(), x));

        public void Log(Exception ex)
        {
            if (Debugger.IsAttached)
            {
                System.Console.WriteLine($"[NORRATEC][Error]\t{ex}");
            }

            // Each attachment file name gets a new Guid, so no two logged errors share an
            // attachment name.
            Crashes.TrackError(ex, GenerateLogData(),
                ErrorAttachmentLog.AttachmentWithText(ex.StackTrace, $"StackTrace_{Guid.NewGuid()}.txt"));
            ErrorLogged?.Invoke(this, new ErrorEventArgs(ex));
        }

        private static string GetConnectionProfile()
        {
            // Several profiles can be active at once; the one with the highest enum value is
            // reported, and an empty or null list gives "Unknown".
            return Connectivity.ConnectionProfiles?.Any() == true
                ? ConnectionProfiles[Connectivity.ConnectionProfiles.Max()]
                : "Unknown";
        }

        /// <summary>
        /// A new dictionary is built on every call, so the connectivity values describe the moment
        /// the error was logged.
        /// </summary>
        private static IDictionary<string, string> GenerateLogData() => new Dictionary<string, string>
        {
            {"ConnectionType", Connectivity.NetworkAccess.ToString()},
            {"ConnectionProfile", GetConnectionProfile()}
        };
    }
}
