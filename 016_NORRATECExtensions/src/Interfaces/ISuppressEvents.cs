/*
 * Self-referencing contract: a suppression counter plus a method returning the disposable scope
 * over it.
 */
using NORRATEC.Extensions.Basics;

namespace NORRATEC.Extensions.Interfaces
{
    public interface ISuppressEvents<T>
        where T : ISuppressEvents<T>
    {
        int SuppressedEvents { get; set; }

        SuppressEventsDisposable<T> SuppressEvents();
    }
}
