/*
 * Base for foundation tests. The constructor releases any earlier container, resets connectivity
 * and subscribes to the logger's static ErrorLogged event before Fundamentals.Init, so errors
 * raised during startup are recorded too. Dispose undoes these steps.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AppCenter.Crashes;
using NORRATEC.DependencyInjection;
using NORRATEC.Extensions;
using NORRATEC.Logging;
using Xamarin.Essentials;

namespace NORRATEC.Tests.Foundation
{
    /// <summary>
    /// Starts the foundation as the app does (Fundamentals.Init over NorratecServiceProvider.Instance)
    /// and records the errors the Logger reports; releases the container afterwards.
    /// </summary>
    public abstract class FoundationTestBase : IDisposable
    {
        /// <summary>
        /// Filled from ErrorLogged, possibly on background threads, hence a concurrent queue.
        /// </summary>
        protected readonly ConcurrentQueue<Exception> LoggedErrors = new ConcurrentQueue<Exception>();

        protected FoundationTestBase()
        {
            NorratecServiceProvider.Instance.Release();
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.Ethernet);
            Logger.ErrorLogged += OnErrorLogged;
            Fundamentals.Init<FoundationContainer>(NorratecServiceProvider.Instance);
        }

        private void OnErrorLogged(object sender, ErrorEventArgs e) => LoggedErrors.Enqueue(e.GetException());

        /// <summary>
        /// Returns null when the exception never reached the crash sink; matching by reference
        /// keeps errors with equal messages apart.
        /// </summary>
        protected static TrackedError TrackedErrorOf(Exception exception) =>
            Crashes.TrackedErrors.SingleOrDefault(error => ReferenceEquals(error.Exception, exception));

        /// <summary>
        /// Polls every 10 ms until the condition holds, and returns false once more than the
        /// timeout, 5000 ms by default, has passed.
        /// </summary>
        protected static async Task<bool> EventuallyAsync(Func<bool> condition, int timeoutMilliseconds = 5000)
        {
            var stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                if (stopwatch.ElapsedMilliseconds > timeoutMilliseconds)
                    return false;

                await Task.Delay(10);
            }

            return true;
        }

        public void Dispose()
        {
            // The event is static, so without unsubscribing this instance would stay attached and
            // collect errors from later tests.
            Logger.ErrorLogged -= OnErrorLogged;
            NorratecServiceProvider.Instance.Release();
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.Ethernet);
        }
    }
}
