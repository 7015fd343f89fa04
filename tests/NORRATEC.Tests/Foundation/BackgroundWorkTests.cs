/*
 * Tests the async helper and the reactive subjects, resolved from the process-wide provider that
 * FoundationTestBase starts for each test. Fire-and-forget work is checked for running, for
 * sending failures to ErrorLogged and the crash sink, and for the ordering each AsyncMode
 * promises. Subjects are checked for replay, for delivering off the emitting thread and for
 * surviving handler failures. Since the work runs in the background, assertions poll with
 * EventuallyAsync.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.DependencyInjection;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Abstractions.Enums;
using NORRATEC.Logging.Abstractions.Models;
using Xamarin.Essentials;
using Xunit;

namespace NORRATEC.Tests.Foundation
{
    [Collection(ProcessWideStateCollection.Name)]
    public class BackgroundWorkTests : FoundationTestBase
    {
        /// <summary>
        /// AsyncHelper is registered without a scope, and StrongInject then builds a new instance
        /// per resolution, so each test's queue and disposal state are its own.
        /// </summary>
        private static AsyncHelper NewAsyncHelper() => NorratecServiceProvider.Instance.ResolveService<AsyncHelper>();

        [Theory]
        [InlineData(AsyncMode.Default)]
        [InlineData(AsyncMode.Cancellable)]
        [InlineData(AsyncMode.ConfigureAwait)]
        [InlineData(AsyncMode.WaitForRunToComplete)]
        [InlineData(AsyncMode.Swap)]
        [InlineData(AsyncMode.UnawaitedButCaptured)]
        [InlineData(AsyncMode.MainThread)]
        [InlineData(AsyncMode.ContinueOnUiThread)]
        public async Task FireTaskAndForget_RunsTheTask_AndLogsWhatItThrows(AsyncMode mode)
        {
            var error = new InvalidOperationException(mode.ToString());

            NewAsyncHelper().FireTaskAndForget(async () =>
            {
                // Yielding first makes the delegate return a task that later faults, rather than
                // throwing synchronously inside the call.
                await Task.Yield();
                throw error;
            }, mode);

            Assert.True(await EventuallyAsync(() => LoggedErrors.Contains(error)));
            // Besides the ErrorLogged event, every mode must also hand the same exception object
            // to the crash sink.
            Assert.NotNull(TrackedErrorOf(error));
        }

        [Fact]
        public async Task FireAndForget_RunsTheActionOnTheThreadPool_AndLogsWhatItThrows()
        {
            var error = new Exception("action");
            var ranOnPool = false;

            NewAsyncHelper().FireAndForget(() =>
            {
                ranOnPool = Thread.CurrentThread.IsThreadPoolThread;
                throw error;
            }, CancellationToken.None, AsyncMode.ConfigureAwait);

            Assert.True(await EventuallyAsync(() => LoggedErrors.Contains(error)));
            // The flag is read only after the error has been seen, because the action sets it just
            // before throwing.
            Assert.True(ranOnPool);
        }

        [Fact]
        public async Task Swap_NewestTaskReplacesTheOneWaitingBehindTheRunningOne()
        {
            var helper = NewAsyncHelper();
            var release = new TaskCompletionSource<bool>();
            var ran = new ConcurrentQueue<string>();

            // The first task blocks on release. The second waits behind it and is then replaced by
            // the third, so after release only first and third have run.
            helper.FireTaskAndForget(async () => { ran.Enqueue("first"); await release.Task; }, AsyncMode.Swap);
            helper.FireTaskAndForget(() => { ran.Enqueue("second"); return Task.CompletedTask; }, AsyncMode.Swap);
            helper.FireTaskAndForget(() => { ran.Enqueue("third"); return Task.CompletedTask; }, AsyncMode.Swap);
            // This check runs before any await, so the first swap task must have started
            // synchronously inside the call.
            Assert.Equal(new[] { "first" }, ran);

            release.SetResult(true);

            Assert.True(await EventuallyAsync(() => ran.Count == 2));
            // The pause after the count reaches two gives a second task that had not been dropped
            // time to show up.
            await Task.Delay(50);
            Assert.Equal(new[] { "first", "third" }, ran);

            // Once idle, a swap task runs at once again.
            helper.FireTaskAndForget(() => { ran.Enqueue("fourth"); return Task.CompletedTask; }, AsyncMode.Swap);
            Assert.True(await EventuallyAsync(() => ran.Contains("fourth")));
        }

        [Fact]
        public async Task WaitForRunToComplete_StartsTheNextTaskOnlyAfterThePreviousEnded()
        {
            var helper = NewAsyncHelper();
            var release = new TaskCompletionSource<bool>();
            var ran = new ConcurrentQueue<string>();

            helper.FireTaskAndForget(async () => { await release.Task; ran.Enqueue("first"); }, AsyncMode.WaitForRunToComplete);
            helper.FireTaskAndForget(() => { ran.Enqueue("second"); return Task.CompletedTask; }, AsyncMode.WaitForRunToComplete);
            // The second task is held back while the first still waits on release, so nothing has
            // been recorded yet.
            await Task.Delay(50);
            Assert.Empty(ran);

            release.SetResult(true);

            Assert.True(await EventuallyAsync(() => ran.Count == 2));
            Assert.Equal(new[] { "first", "second" }, ran);
        }

        [Fact]
        public async Task Cancellable_TaskFiredAfterDispose_NeverRunsAndLogsNothing()
        {
            var helper = NewAsyncHelper();
            var ran = false;
            // Disposing the helper beforehand means a later Cancellable task is skipped, and the
            // skip is not reported as an error.
            helper.Dispose();

            helper.FireTaskAndForget(() => { ran = true; return Task.CompletedTask; }, AsyncMode.Cancellable);

            await Task.Delay(100);
            Assert.False(ran);
            Assert.Empty(LoggedErrors);
        }

        [Fact]
        public async Task NavigationFlowSubject_PublishesTheWholeHistory_AndReplaysItToLateSubscribers()
        {
            var subject = NorratecServiceProvider.Instance.ResolveService<INavigationFlowSubject>();
            var seen = new ConcurrentQueue<IReadOnlyList<FlowChange>>();
            // The subscriber gets the current history on subscribe and again after each push and
            // pop, so it sees lists of length 0, 1 and 2.
            using (subject.Subscribe(seen.Enqueue))
            {
                subject.Push(typeof(string));
                subject.Pop(typeof(string));
            }

            Assert.Equal(new[] { 0, 1, 2 }, seen.Select(flow => flow.Count));
            // A subscriber arriving after the changes receives the whole history at once.
            var late = await subject.FirstAsync();
            Assert.Equal(new[] { Flow.Push, Flow.Pop }, late.Select(change => change.Flow));
            Assert.All(late, change => Assert.Equal(typeof(string).FullName, change.SenderType));
        }

        [Fact]
        public async Task ConnectivityChangedSubject_ForwardsDeviceChangesToAsyncSubscribers_OffTheEmittingThread()
        {
            var subject = NorratecServiceProvider.Instance.ResolveService<ConnectivityChangedSubject>();
            var emittingThread = Thread.CurrentThread.ManagedThreadId;
            var seen = new ConcurrentQueue<(NetworkAccess Access, int Thread)>();
            // The handler records the thread it ran on, so the test can show that AsyncSubscribe
            // moved delivery off the thread that changed connectivity.
            using (subject.AsyncSubscribe(e => seen.Enqueue((e.NetworkAccess, Thread.CurrentThread.ManagedThreadId))))
            {
                Connectivity.SetNetworkAccess(NetworkAccess.None);

                Assert.True(await EventuallyAsync(() => seen.Count == 1));
            }

            Assert.Equal(NetworkAccess.None, seen.Single().Access);
            Assert.NotEqual(emittingThread, seen.Single().Thread);
            // The same change also reaches the helper behind
            // Fundamentals.InternetConnectionHelper.
            Assert.False(Fundamentals.InternetConnectionHelper.HasInternet);
        }

        [Fact]
        public async Task AsyncSubscribe_HandlerThatThrows_IsLoggedAndTheSubscriptionGoesOn()
        {
            var subject = new NorratecSubject<int>();
            var error = new Exception("handler");
            var handled = new ConcurrentQueue<int>();

            using (subject.AsyncSubscribe(value =>
            {
                // A throw for the first value must be logged without ending the subscription, so
                // the second value is still handled.
                if (value == 1) throw error;
                handled.Enqueue(value);
            }))
            {
                subject.OnNext(1);
                subject.OnNext(2);

                Assert.True(await EventuallyAsync(() => handled.Contains(2)));
            }

            Assert.Contains(error, LoggedErrors);
        }

        [Fact]
        public async Task SubscribeTask_RunsHandlersOneAfterAnother_AndLogsFailures()
        {
            var source = new Subject<int>();
            var error = new Exception("task");
            var running = 0;
            var maxRunning = 0;
            var handled = new ConcurrentQueue<int>();

            using (source.SubscribeTask(async (value, cancellationToken) =>
            {
                // maxRunning stays 1 only if each handler finishes before the handler for the next
                // value starts.
                maxRunning = Math.Max(maxRunning, Interlocked.Increment(ref running));
                await Task.Delay(20, cancellationToken);
                Interlocked.Decrement(ref running);
                // The throw comes after the counter is lowered, so a failed run still leaves
                // running at zero for the next one.
                if (value == 1) throw error;
                handled.Enqueue(value);
            }))
            {
                source.OnNext(1);
                source.OnNext(2);
                source.OnNext(3);

                Assert.True(await EventuallyAsync(() => handled.Count == 2));
            }

            Assert.Equal(new[] { 2, 3 }, handled);
            Assert.Equal(1, maxRunning);
            Assert.Contains(error, LoggedErrors);
        }

        [Fact]
        public void BehaviorSubject_StartsWithTheDefaultValue_AndKeepsTheLatest()
        {
            var subject = new NorratecBehaviorSubject<string>("start");
            var seen = new List<string>();
            Assert.Equal("start", subject.Value);

            subject.OnNext("next");
            // Subscribing after OnNext delivers only the latest value at once, not the start
            // value.
            using (subject.Subscribe(seen.Add))
            {
            }

            Assert.Equal("next", subject.Value);
            Assert.Equal(new[] { "next" }, seen);
        }
    }
}
