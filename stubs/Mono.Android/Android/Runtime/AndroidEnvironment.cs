// Stand-in for Mono.Android (Android.Runtime.AndroidEnvironment): where an exception that no
// managed code caught on the Java side is raised. The host raises it with RaiseUnhandledException;
// unless a subscriber marks it handled, it ends the app (here: it is thrown back to the host).
using System;
using System.Runtime.ExceptionServices;

namespace Android.Runtime
{
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;

        /// <summary>
        /// Host side: an exception escaped to the Java side uncaught.
        /// </summary>
        public static void RaiseUnhandledException(Exception exception)
        {
            var args = new RaiseThrowableEventArgs(exception);
            UnhandledExceptionRaiser?.Invoke(null, args);
            if (!args.Handled)
            {
                ExceptionDispatchInfo.Capture(exception).Throw();
            }
        }
    }
}
