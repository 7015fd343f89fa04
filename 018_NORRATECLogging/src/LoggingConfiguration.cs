using NORRATEC.Logging.Abstractions;
using System.Diagnostics;

namespace NORRATEC.Logging
{
    public class LoggingConfiguration : ILoggingConfiguration
    {
        public bool IsAppCenterLoggingEnabled { get; set; }

        /// <summary>
        /// With no argument, App Center logging is on only if no debugger is attached at
        /// construction time. The setter can change it later.
        /// </summary>
        public LoggingConfiguration(bool? isAppCenterLoggingEnabled = null)
        {
            IsAppCenterLoggingEnabled = isAppCenterLoggingEnabled ?? !Debugger.IsAttached;
        }
    }
}
