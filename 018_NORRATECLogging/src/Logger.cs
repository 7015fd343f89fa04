/*
 * Logs messages and errors. Each message is written to the console only while a debugger is
 * attached. Each error is also sent to the error sink with the helper's properties and a
 * serialized app context attached as "AppContext". Then the static ErrorLogged event is raised.
 */
using NORRATEC.Logging.Abstractions;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace NORRATEC.Logging
{
    public class Logger : ILogger
    {
        /// <summary>
        /// Because the event is static, handlers receive errors from every Logger instance.
        /// </summary>
        public static event EventHandler<ErrorEventArgs> ErrorLogged;

        private readonly ILoggerHelper _loggerHelper;
        private readonly IErrorSink _errorSink;

        public Logger(ILoggerHelper loggerHelper, IErrorSink errorSink)
        {
            _loggerHelper = loggerHelper;
            _errorSink = errorSink;
        }

        public void LogInfo(string message)
            => RawLog(new StringBuilder("[NORRATEC][Info]\t").Append(message).ToString());

        public void RawLog(string message)
        {
            if (Debugger.IsAttached)
            {
                Console.WriteLine(message);
            }
        }

        /// <summary>
        /// The caller attributes fill in member, file and line, which become the call-site entry in
        /// the serialized context.
        /// </summary>
        public void Log(Exception ex,
            string? message = null,
            [CallerMemberName] string? member = null,
            [CallerFilePath] string? file = null,
            [CallerLineNumber] int line = 0)
        {
            StringBuilder builder = new StringBuilder("[NORRATEC][Error]\t").Append(ex);

            if (!string.IsNullOrEmpty(message))
            {
                // The message follows the exception's text directly, with no separator before it.
                builder.AppendLine(message);
            }

            RawLog(builder.ToString());

            // The steps run in order: console, then sink, then event. If the sink throws, the
            // event is not raised.
            _errorSink.TrackError(ex, _loggerHelper.GenerateLogData(),
                _loggerHelper.GetSerializedAppContext(message, member, file, line), "AppContext");

            // The event is raised whether or not the sink actually sent anything.
            ErrorLogged?.Invoke(this, new ErrorEventArgs(ex));
        }
    }
}
