/*
 * Base for behavior subjects that mirror their value into the cache service. Subclasses convert
 * models to cached rows, load from the cache in RetrieveFromCache, and dispose items as they are
 * replaced.
 */
namespace CacheService.Rx.Subjects;

using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.Extensions.Subjects;
using StrongInject;

public abstract class CachedSubjectBase<TData, T, TCacheable> : NorratecBehaviorSubject<TData>, IClearCache,
    IRequiresInitialization
    where TCacheable : class, ICacheableItem
{
    protected readonly ICacheService _cacheService;

    protected CachedSubjectBase(ICacheService cacheService, ClearCacheReason clearCacheReason,
        TData defaultValue = default) : base(defaultValue)
    {
        _cacheService = cacheService;
        ClearCacheReason = clearCacheReason;
    }

    public abstract void RetrieveFromCache();

    public ClearCacheReason ClearCacheReason { get; }

    /// <summary>
    /// Resets the subject to its default value. Disposal and deletion run first, so they still see
    /// the outgoing Value.
    /// </summary>
    public void ClearCache()
    {
        DisposeAndDeleteValueFromCache();
        SynchronizedOnNext(_defaultValue);
    }

    public virtual void Initialize()
    {
        RetrieveFromCache();
    }

    protected abstract void DisposeCurrentData();

    protected void DisposeAndDeleteValueFromCache()
    {
        DisposeCurrentData();
        // Removes every stored row of type TCacheable, not just the rows that match the current
        // value.
        _cacheService.Delete<TCacheable>();
    }

    protected abstract TCacheable ConvertModelToCachedData(T data);
}
