/*
 * Implements INorratecDispatcher by forwarding each overload to Xamarin.Essentials
 * MainThread.InvokeOnMainThreadAsync, so callers can run an action, a function or an async
 * function on the main thread and await its completion or result.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Extensions.Interfaces;
using Xamarin.Essentials;

namespace NORRATEC.Extensions.Helpers
{
    public class NorratecDispatcher : INorratecDispatcher
    {
        public Task InvokeOnMainThreadAsync(Action action) => MainThread.InvokeOnMainThreadAsync(action);

        public Task<T> InvokeOnMainThreadAsync<T>(Func<T> func) => MainThread.InvokeOnMainThreadAsync(func);

        public Task InvokeOnMainThreadAsync(Func<Task> funcTask) => MainThread.InvokeOnMainThreadAsync(funcTask);

        public Task<T> InvokeOnMainThreadAsync<T>(Func<Task<T>> funcTask) => MainThread.InvokeOnMainThreadAsync(funcTask);
    }
}
