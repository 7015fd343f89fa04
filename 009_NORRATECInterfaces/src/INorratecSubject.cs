/*
 * An observable that callers push values into with OnNext, end with OnCompleted, and dispose.
 */
using System;

namespace NORRATEC.Interfaces
{
    public interface INorratecSubject<T> : IObservable<T>, IDisposable
    {
        void OnNext(T value);
        void OnCompleted();
    }
}
