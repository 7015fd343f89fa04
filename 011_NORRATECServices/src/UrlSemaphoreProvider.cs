/*
 * Hands out one single-slot semaphore per URL string, so every caller asking for the same URL
 * shares it; entries are never removed.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace NORRATEC.Services
{
    public class UrlSemaphoreProvider
    {
        private readonly ConcurrentDictionary<string, SemaphoreSlim> _semaphores;

        public UrlSemaphoreProvider()
        {
            _semaphores = new ConcurrentDictionary<string, SemaphoreSlim>();
        }

        public SemaphoreSlim GetSemaphore(Uri url)
        {
            return _semaphores.GetOrAdd(url.ToString(), new SemaphoreSlim(1, 1));
        }
    }
}
