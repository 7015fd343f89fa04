/*
 * Contract for exception logging with a settable App Center reporting flag.
 */
using System;

namespace NORRATEC.Extensions.Interfaces
{
    public interface ILogger
    {
        bool IsAppCenterLoggingEnabled { get; set; }

        void Log(Exception ex);
    }
}
