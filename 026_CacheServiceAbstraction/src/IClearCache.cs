using CacheService.Abstraction.Enums;

namespace CacheService.Abstraction
{
    /// <summary>
    /// Holder of cached data that the cache service clears when a clear with its reason (or a
    /// first run) is requested.
    /// </summary>
    public interface IClearCache
    {
        ClearCacheReason ClearCacheReason { get; }

        void ClearCache();
    }
}
