using System;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Extensions.Enums;
using NORRATEC.Logging.Abstractions;
using Xamarin.Essentials;

namespace NORRATEC.Extensions.Helpers
{
    /// <summary>
    /// Starts tasks that nobody awaits; whatever they throw is logged instead of being lost.
    /// </summary>
    public class AsyncHelper : IDisposable
    {
        private readonly ILogger _logger;
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private readonly SemaphoreSlim _runToCompleteSemaphore = new SemaphoreSlim(1, 1);
        private readonly object _swapSyncRoot = new object();
        private bool _isSwapRunning;
        private Func<Task> _nextSwapTask;

        public AsyncHelper(ILogger logger)
        {
            _logger = logger;
        }

        public void FireTaskAndForget(Func<Task> task, AsyncMode mode = AsyncMode.Default)
        {
            _ = RunAsync(task, mode);
        }

        /// <summary>
        /// Runs the action on the thread pool; the mode applies to that run.
        /// </summary>
        public void FireAndForget(Action action, CancellationToken cancellationToken = default, AsyncMode mode = AsyncMode.Default)
        {
            FireTaskAndForget(() => Task.Run(action, cancellationToken), mode);
        }

        public Task<T> ExecuteTaskOnThreadPoolAsync<T>(Func<Task<T>> task) => Task.Run(task);

        private async Task RunAsync(Func<Task> task, AsyncMode mode)
        {
            try
            {
                switch (mode)
                {
                    case AsyncMode.Cancellable:
                        await Task.Run(task, _cancellationTokenSource.Token).ConfigureAwait(false);
                        break;
                    case AsyncMode.ConfigureAwait:
                        await task().ConfigureAwait(false);
                        break;
                    case AsyncMode.WaitForRunToComplete:
                        await _runToCompleteSemaphore.WaitAsync().ConfigureAwait(false);
                        try
                        {
                            await task().ConfigureAwait(false);
                        }
                        finally
                        {
                            _runToCompleteSemaphore.Release();
                        }
                        break;
                    case AsyncMode.Swap:
                        await SwapAsync(task).ConfigureAwait(false);
                        break;
                    case AsyncMode.MainThread:
                        await MainThread.InvokeOnMainThreadAsync(task);
                        break;
                    default:
                        await task();
                        break;
                }
            }
            catch (OperationCanceledException) when (_cancellationTokenSource.IsCancellationRequested)
            {
                // The helper was disposed; a cancelled run is no error.
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
            }
        }

        /// <summary>
        /// One swap run at a time; a task arriving meanwhile replaces the one waiting, and the newest
        /// waiting task runs when the current one ends.
        /// </summary>
        private async Task SwapAsync(Func<Task> task)
        {
            lock (_swapSyncRoot)
            {
                if (_isSwapRunning)
                {
                    _nextSwapTask = task;
                    return;
                }

                _isSwapRunning = true;
            }

            while (task != null)
            {
                try
                {
                    await task().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    _logger.Log(ex);
                }

                lock (_swapSyncRoot)
                {
                    task = _nextSwapTask;
                    _nextSwapTask = null;
                    _isSwapRunning = task != null;
                }
            }
        }

        /// <summary>
        /// Cancellable runs not yet started are not started any more.
        /// </summary>
        public void Dispose()
        {
            _cancellationTokenSource.Cancel();
        }
    }
}
