using System;
using System.Reactive.Subjects;

namespace NORRATEC.Extensions.Subjects
{
    /// <summary>
    /// Stream of values pushed by the app; values are emitted one at a time even when pushed from
    /// several threads.
    /// </summary>
    public class NorratecSubject<T> : ISubject<T>, IDisposable
    {
        private readonly object _syncRoot = new object();
        private readonly ISubject<T> _subject;
        private bool _isDisposed;

        /// <summary>
        /// Value given at construction; subclasses fall back to it.
        /// </summary>
        protected readonly T _defaultValue;

        public NorratecSubject(T defaultValue = default)
            : this(new Subject<T>(), defaultValue)
        {
        }

        protected NorratecSubject(ISubject<T> subject, T defaultValue)
        {
            _subject = subject;
            _defaultValue = defaultValue;
        }

        public virtual void OnNext(T value)
        {
            SynchronizedOnNext(value);
        }

        /// <summary>
        /// Emits without going through the virtual OnNext, so overrides are skipped.
        /// </summary>
        protected void SynchronizedOnNext(T value)
        {
            lock (_syncRoot)
            {
                _subject.OnNext(value);
            }
        }

        public virtual void OnError(Exception error)
        {
            lock (_syncRoot)
            {
                _subject.OnError(error);
            }
        }

        public virtual void OnCompleted()
        {
            lock (_syncRoot)
            {
                _subject.OnCompleted();
            }
        }

        public IDisposable Subscribe(IObserver<T> observer) => _subject.Subscribe(observer);

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
                return;

            if (disposing && _subject is IDisposable disposable)
            {
                disposable.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }
}
