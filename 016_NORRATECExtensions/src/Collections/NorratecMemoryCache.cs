using System.Collections.Concurrent;

namespace NORRATEC.Extensions.Collections
{
    /// <summary>
    /// Thread-safe in-memory cache; lookups and updates are those of ConcurrentDictionary.
    /// </summary>
    public class NorratecMemoryCache<TKey, TValue> : ConcurrentDictionary<TKey, TValue>
    {
    }
}
