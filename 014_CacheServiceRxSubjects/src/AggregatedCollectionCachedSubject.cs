/*
 * Keeps a growing collection. Each OnNext appends a batch to the current items but stores only
 * that batch's rows in the cache. OnReset replaces both the items and every cached row.
 */
namespace CacheService.Rx.Subjects;

using System.Collections.Generic;
using System.Linq;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.Extensions.Collections;

public abstract class AggregatedCollectionCachedSubject<T, TCacheable> : CollectionCachedSubject<T, TCacheable>
    where TCacheable : class, ICacheableItem
{
    protected AggregatedCollectionCachedSubject(ICacheService cacheService, ClearCacheReason clearCacheReason) : base(
        cacheService, clearCacheReason)
    {
    }

    public virtual void OnReset(IEnumerable<T> newCollection)
    {
        // The input is enumerated once here, so the same items are cached and emitted even if
        // newCollection is a lazy sequence.
        var collection = newCollection.ToList().AsReadOnly();
        DisposeAndDeleteValueFromCache();
        CacheData(collection);

        SynchronizedOnNext(collection);
    }

    public override void OnNext(IReadOnlyCollection<T> value)
    {
        // Example: if Value holds a and b and the batch is c, the subject emits a, b, c. Only c's
        // row is added, because the rows for a and b are already stored.
        var collection = Value.Concat(value).ToList();

        CacheData(value);

        SynchronizedOnNext(collection.ToReadOnlyList());
    }

    private void CacheData(IEnumerable<T> value)
    {
        var cachables = value.Select(ConvertModelToCachedData).ToList();
        _cacheService.Add(cachables);
    }
}
