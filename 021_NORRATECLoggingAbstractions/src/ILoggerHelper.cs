using System.Collections.Generic;

namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// Builds the data attached to a logged error.
    /// </summary>
    public interface ILoggerHelper
    {
        IDictionary<string, string> GenerateLogData();

        string GetSerializedAppContext(string? message, string? member, string? file, int line);
    }
}
