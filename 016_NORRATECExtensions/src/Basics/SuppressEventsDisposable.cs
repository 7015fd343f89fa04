/*
 * Scoped event suppression: creating one increments the source's SuppressedEvents counter and
 * disposing it decrements it, so nested scopes stack and unwind.
 */
using NORRATEC.Extensions.Interfaces;
using System;

namespace NORRATEC.Extensions.Basics
{
    public readonly struct SuppressEventsDisposable<T>
        : IDisposable
        where T : ISuppressEvents<T>
    {
        private readonly T _suppressedEventSource;

        public SuppressEventsDisposable(T suppressedEventSource)
        {
            _suppressedEventSource = suppressedEventSource;
            suppressedEventSource.SuppressedEvents++;
        }

        public void Dispose()
        {
            _suppressedEventSource.SuppressedEvents--;
        }

    }
}
