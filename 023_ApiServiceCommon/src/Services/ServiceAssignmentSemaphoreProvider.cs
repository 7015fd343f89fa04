using System.Collections.Concurrent;
using System.Threading;
using ApiService.Common.Interfaces;

namespace ApiService.Common.Services
{
    /// <summary>
    /// The first semaphore stored for a hash is the one every later caller gets.
    /// </summary>
    public class ServiceAssignmentSemaphoreProvider : IServiceAssignmentSemaphoreProvider
    {
        private readonly ConcurrentDictionary<string, SemaphoreSlim> _semaphores;

        public ServiceAssignmentSemaphoreProvider()
        {
            _semaphores = new ConcurrentDictionary<string, SemaphoreSlim>();
        }

        public SemaphoreSlim GetSemaphore(string requestHash)
        {
            return _semaphores.GetOrAdd(requestHash, _ => new SemaphoreSlim(1, 1));
        }
    }
}
