using System;
using System.Threading.Tasks;

namespace NORRATEC.Extensions.Interfaces
{
    /// <summary>
    /// Runs work on the main (UI) thread.
    /// </summary>
    public interface INorratecDispatcher
    {
        Task InvokeOnMainThreadAsync(Action action);

        Task<T> InvokeOnMainThreadAsync<T>(Func<T> func);

        Task InvokeOnMainThreadAsync(Func<Task> funcTask);

        Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask);
    }
}
