using System.Collections.Generic;

namespace NORRATEC.Logging.Abstractions
{
    /// <summary>
    /// Describes the device's network connection for a logged error.
    /// </summary>
    public interface IConnectivityInfoProvider
    {
        IDictionary<string, string> GetInfo();
    }
}
