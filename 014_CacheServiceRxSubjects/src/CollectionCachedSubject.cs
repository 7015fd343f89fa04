/*
 * Loads a collection from the cache when the subject is empty, converting each stored row back to
 * a model.
 */
namespace CacheService.Rx.Subjects;

using System.Linq;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections;

public abstract class CollectionCachedSubject<T, TCacheable> : CollectionCachedSubjectBase<T, TCacheable>
    where TCacheable : class, ICacheableItem
{
    protected CollectionCachedSubject(ICacheService cacheService, ClearCacheReason clearCacheReason) : base(
        cacheService, clearCacheReason)
    {
    }

    public override void RetrieveFromCache()
    {
        // If the subject already holds items, the cache is not read, so existing values are never
        // overwritten.
        if (!Value.IsNullOrEmpty()) return;

        var cachedItems = _cacheService.Get<TCacheable>().ToList();

        if (!cachedItems.Any()) return;

        // Rows that convert to null are dropped. If all of them do, nothing is emitted and the
        // default empty list stays.
        var convertedItems = cachedItems.ConvertAll(ConvertCachedDataToModel).Where(cached => cached != null)
            .ToReadOnlyList();
        if (!convertedItems.Any()) return;

        SynchronizedOnNext(convertedItems);
    }

    protected abstract T ConvertCachedDataToModel(TCacheable cachedData);
}
