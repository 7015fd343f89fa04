/*
 * Loads cached rows using extra data that is computed once from the whole batch and passed to each
 * row's conversion.
 */
namespace CacheService.Rx.Subjects;

using System.Collections.Generic;
using System.Linq;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.Extensions;

public abstract class EnhancedCollectionCachedSubject<T, TCacheable, TEnhancement> : CollectionCachedSubjectBase<T,
    TCacheable>
    where TCacheable : class, ICacheableItem
{
    protected EnhancedCollectionCachedSubject(ICacheService cacheService, ClearCacheReason clearCacheReason) : base(
        cacheService, clearCacheReason)
    {
    }

    public override void RetrieveFromCache()
    {
        // The cache is read only while the subject holds no items.
        if (!Value.IsNullOrEmpty()) return;

        var cachedItems = _cacheService.Get<TCacheable>().ToList();

        if (!cachedItems.Any()) return;

        // The enhancement is computed once over all rows rather than once per item.
        var enhancement = GetEnhancement(cachedItems);
        // Unlike CollectionCachedSubject, null results are kept, and the list is emitted exactly
        // as converted.
        var items = cachedItems.ConvertAll(c => ConvertCachedDataToModel(c, enhancement));

        SynchronizedOnNext(items);
    }

    protected abstract TEnhancement GetEnhancement(List<TCacheable> cachedData);

    protected abstract T ConvertCachedDataToModel(TCacheable cachedData, TEnhancement enhancement);
}
