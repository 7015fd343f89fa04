// Stand-in for Mono.Android (Android.Runtime.RaiseThrowableEventArgs): an unhandled exception
// handed to AndroidEnvironment.UnhandledExceptionRaiser subscribers.
using System;

namespace Android.Runtime
{
    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(Exception exception)
        {
            Exception = exception;
        }

        public Exception Exception { get; }

        public bool Handled { get; set; }
    }
}
