/*
 * Container contract: Fundamentals.Init registers services from a container type before resolving;
 * types are then resolved singly, as a set or asynchronously.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace NORRATEC.DependencyInjection.Abstractions
{
    public interface INorratecServiceProvider
    {
        void RegisterServices<TContainer>() where TContainer : class, IDisposable, new();
        void Release();
        T ResolveService<T>();
        IEnumerable<T> ResolveServices<T>();
        Task<T> ResolveServiceAsync<T>();
        T TryResolveService<T>();
    }
}
