using System;
using System.Runtime.CompilerServices;

namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// Logging contract, so consumers do not depend on the concrete Logger.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Logs an error; the caller info is filled in at the call site.
        /// </summary>
        void Log(Exception ex,
            string? message = null,
            [CallerMemberName] string? member = null,
            [CallerFilePath] string? file = null,
            [CallerLineNumber] int line = 0);

        void LogInfo(string message);

        void RawLog(string message);
    }
}
