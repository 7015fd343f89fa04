using System;
using System.ComponentModel;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace NORRATEC.Extensions
{
    /// <summary>
    /// provides extension methods for observables
    /// </summary>
    public static class ObservableExtensions
    {
        /// <summary>
        /// Handles each value on the thread pool, in order, off the thread that emitted it. A handler
        /// that throws is logged and the subscription goes on.
        /// </summary>
        public static IDisposable AsyncSubscribe<T>(this IObservable<T> source, Action<T> onNext)
        {
            return source
                .ObserveOn(TaskPoolScheduler.Default)
                .Subscribe(value =>
                {
                    try
                    {
                        onNext(value);
                    }
                    catch (Exception ex)
                    {
                        Fundamentals.Logger?.Log(ex);
                    }
                });
        }

        /// <summary>
        /// As AsyncSubscribe; the subscription is added to the given set, which disposes it.
        /// </summary>
        public static IDisposable AsyncSubscribe<T>(this IObservable<T> source, Action<T> onNext, CompositeDisposable disposables)
        {
            var subscription = source.AsyncSubscribe(onNext);
            disposables.Add(subscription);
            return subscription;
        }

        /// <summary>
        /// Runs the async handler for each value, one after another; disposing the subscription cancels
        /// the running handler. A handler that throws is logged and the next value is still handled.
        /// </summary>
        public static IDisposable SubscribeTask<T>(this IObservable<T> source, Func<T, CancellationToken, Task> onNext)
        {
            return source
                .Select(value => Observable.FromAsync(async cancellationToken =>
                {
                    try
                    {
                        await onNext(value, cancellationToken).ConfigureAwait(false);
                    }
                    catch (OperationCanceledException) when (cancellationToken.IsCancellationRequested)
                    {
                    }
                    catch (Exception ex)
                    {
                        Fundamentals.Logger?.Log(ex);
                    }
                }))
                .Concat()
                .Subscribe();
        }

        /// <summary>
        /// Changes of the one named property.
        /// </summary>
        public static IObservable<EventPattern<PropertyChangedEventArgs>> GetPropertyChangedObservable<T>(this T source, string propertyName)
            where T : INotifyPropertyChanged
        {
            return Observable
                .FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                    handler => source.PropertyChanged += handler,
                    handler => source.PropertyChanged -= handler)
                .Where(pattern => pattern.EventArgs.PropertyName == propertyName);
        }
    }
}
