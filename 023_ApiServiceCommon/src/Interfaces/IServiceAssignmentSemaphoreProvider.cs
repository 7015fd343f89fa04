using System.Threading;

namespace ApiService.Common.Interfaces
{
    /// <summary>
    /// Hands out one semaphore per request hash, so equal requests run one at a time.
    /// </summary>
    public interface IServiceAssignmentSemaphoreProvider
    {
        SemaphoreSlim GetSemaphore(string requestHash);
    }
}
