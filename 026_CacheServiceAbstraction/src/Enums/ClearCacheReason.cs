namespace CacheService.Abstraction.Enums
{
    /// <summary>
    /// Why the cache is cleared.
    /// </summary>
    public enum ClearCacheReason
    {
        /// <summary>
        /// First start of a new build: everything cached is dropped, whatever its reason.
        /// </summary>
        FirstRun,

        /// <summary>
        /// Cached data is out of date: only holders registered with this reason are cleared.
        /// </summary>
        OutdatedCache
    }
}
