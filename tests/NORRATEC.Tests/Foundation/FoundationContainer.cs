/*
 * Declares a StrongInject container for the foundation services, which the source generator
 * completes because the class is partial. It also declares the xUnit collection that makes tests
 * on process-wide state run one at a time. Each IContainer<T> is a type that can be resolved, and
 * IDeviceHelper[] lets ResolveServices list implementations. SingleInstance registrations give one
 * object per container; the rest give a new one per resolution.
 */
using NORRATEC.Extensions;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Logging;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Subjects;
using StrongInject;
using Xunit;

namespace NORRATEC.Tests.Foundation
{
    /// <summary>
    /// The foundation registrations of NorratecFrameworkFormsModule (017), in a container of the test's own.
    /// </summary>
    [Register(typeof(Logger), typeof(ILogger))]
    [Register(typeof(AsyncHelper))]
    [Register(typeof(LoggingConfiguration), Scope.SingleInstance, typeof(ILoggingConfiguration))]
    [Register(typeof(AppCenterCrashSink), typeof(IErrorSink))]
    [Register(typeof(LoggerHelper), typeof(ILoggerHelper))]
    [Register(typeof(NorratecContextProvider), typeof(IAppContextProvider))]
    [Register(typeof(DeviceHelper), typeof(IDeviceHelper))]
    [Register(typeof(Fundamentals), Scope.SingleInstance)]
    [Register(typeof(NavigationFlowSubject), Scope.SingleInstance, typeof(INavigationFlowSubject), typeof(NavigationFlowSubject))]
    [Register(typeof(ConnectivityInfoProvider), Scope.SingleInstance, typeof(IConnectivityInfoProvider))]
    [Register(typeof(ConnectivityChangedSubject), Scope.SingleInstance)]
    public partial class FoundationContainer :
        IContainer<ILogger>,
        IContainer<Fundamentals>,
        IContainer<AsyncHelper>,
        IContainer<ILoggingConfiguration>,
        IContainer<INavigationFlowSubject>,
        IContainer<IDeviceHelper>,
        IContainer<IDeviceHelper[]>,
        IContainer<ConnectivityChangedSubject>,
        IContainer<IConnectivityInfoProvider>
    {
    }

    /// <summary>
    /// Tests that use the process-wide NorratecServiceProvider, Fundamentals, Logger.ErrorLogged or the
    /// Connectivity stand-in run alone, one after another.
    /// </summary>
    [CollectionDefinition(Name, DisableParallelization = true)]
    public class ProcessWideStateCollection
    {
        /// <summary>
        /// A test class joins the serialized collection only if its Collection attribute names this
        /// exact string.
        /// </summary>
        public const string Name = "Process-wide state";
    }
}
