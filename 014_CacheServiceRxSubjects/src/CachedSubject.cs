/*
 * Adds the conversion from a cached row back to a model, for subjects whose stored value TData and
 * item type T are separate type parameters.
 */
namespace CacheService.Rx.Subjects;

using CacheService.Abstraction;
using CacheService.Abstraction.Enums;

public abstract class CachedSubject<TData, T, TCacheable> : CachedSubjectBase<TData, T, TCacheable>
    where TCacheable : class, ICacheableItem
{
    protected CachedSubject(ICacheService cacheService, ClearCacheReason clearCacheReason,
        TData defaultValue = default) : base(cacheService, clearCacheReason, defaultValue)
    {
    }

    protected abstract T ConvertCachedDataToModel(TCacheable cachedData);
}
