/*
 * Keeps one shared instance for the process that wraps a single StrongInject container and
 * resolves services from it. RegisterServices creates the container, and it must be called before
 * any resolve. Each resolve checks whether the container implements IContainer<T> or
 * IAsyncContainer<T> for the requested type. After registration, a logger taken from the container
 * records resolve and registration failures before they are thrown. Release disposes the container
 * so that RegisterServices can be called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Logging.Abstractions;
using StrongInject;

namespace NORRATEC.DependencyInjection
{
    public sealed class NorratecServiceProvider : INorratecServiceProvider,
        IDisposable
    {
        private static readonly object SyncRoot = new object();
        private static NorratecServiceProvider _instance;
        private IDisposable _provider;
        private ILogger _logger;

        public static NorratecServiceProvider Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (SyncRoot)
                    {
                        if (_instance == null)
                            _instance = new NorratecServiceProvider();
                    }
                }

                return _instance;
            }
        }

        private NorratecServiceProvider()
        {
        }

        /// <summary>
        /// Invoke once to configure the container.
        /// </summary>
        /// <typeparam name="TContainer">Container.</typeparam>
        /// <exception cref="InvalidOperationException"></exception>
        public void RegisterServices<TContainer>()
            where TContainer : class, IDisposable, new()
        {
            // A second registration throws, so call Release before swapping containers.
            if (_provider != null)
            {
                var e = new InvalidOperationException("Provider is already configured");
                _logger?.Log(e);
                throw e;
            }

            _provider = new TContainer();
            // This needs _provider already assigned; if the container offers no ILogger, this
            // throws with _provider set and _logger still null.
            _logger = ResolveService<ILogger>();
        }

        public void Release()
        {
            _provider?.Dispose();
            _provider = null;
        }

        public T ResolveService<T>()
        {
            if (_provider is IContainer<T> container)
                return container.Resolve().Value;

            var e = new InvalidOperationException("Couldn't resolve type: " + typeof(T).FullName);
            _logger?.Log(e);
            throw e;
        }

        /// <summary>
        /// This needs a container registration for T[]; for example, two registered implementations
        /// give a read-only list of two items.
        /// </summary>
        public IEnumerable<T> ResolveServices<T>() => ResolveService<T[]>().ToList().AsReadOnly();

        public async Task<T> ResolveServiceAsync<T>()
        {
            // When the container has no async registration for T, this falls back to synchronous
            // resolution, which throws if that also fails.
            if (_provider is IAsyncContainer<T> container)
                return (await container.ResolveAsync()).Value;

            return ResolveService<T>();
        }

        /// <summary>
        /// Unlike ResolveService, this returns default (null for reference types) and logs nothing.
        /// </summary>
        public T TryResolveService<T>() => (_provider is IContainer<T> container) ? container.Resolve().Value : default;

        #region IDisposable Support

        private bool _isDisposed = false;

        private void Dispose(bool disposing)
        {
            // Only the first call disposes the container; later calls return here.
            if (_isDisposed)
                return;

            if (disposing)
            {
                _provider?.Dispose();
            }

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
