/*
 * Supplies the two payloads that Logger attaches to an error. One is the properties from the
 * connectivity provider. The other is a JSON snapshot of the app context, extended with the call
 * site and the message.
 */
using System.Collections.Generic;
using NORRATEC.Logging.Abstractions;
using Newtonsoft.Json;

namespace NORRATEC.Logging
{
    public class LoggerHelper : ILoggerHelper
    {
        private readonly IAppContextProvider _appContextProvider;
        private readonly IConnectivityInfoProvider _connectivityInfoProvider;

        public LoggerHelper(IAppContextProvider appContextProvider, IConnectivityInfoProvider connectivityInfoProvider)
        {
            _appContextProvider = appContextProvider;
            _connectivityInfoProvider = connectivityInfoProvider;
        }

        public IDictionary<string, string> GenerateLogData()
        {
            return _connectivityInfoProvider.GetInfo();
        }

        public string GetSerializedAppContext(string? message, string? member, string? file, int line)
        {
            // The context is changed after it is fetched. NorratecContextProvider returns a fresh
            // copy, so its shared context stays unchanged.
            var appContext = _appContextProvider.GetAppContext();
            appContext.AddCausalityChain(member, file, line);
            appContext.AdditionalMessage = message;
            // Newtonsoft serializes the context's public properties, such as the flow, the chain
            // and the message.
            return JsonConvert.SerializeObject(appContext);
        }
    }
}
