using System;
using System.Threading;

namespace NORRATEC.Extensions
{
    public static class SemaphoreSlimExtensions
    {
        /// <summary>
        /// Releases the semaphore; a semaphore already full or disposed is left as is.
        /// </summary>
        public static void SafeRelease(this SemaphoreSlim semaphore)
        {
            try
            {
                semaphore.Release();
            }
            catch (SemaphoreFullException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
