/*
 * A collection subject that starts with an empty read-only list and keeps the cache in step with
 * each emitted list, disposing items that get replaced.
 */
namespace CacheService.Rx.Subjects;

using System;
using System.Collections.Generic;
using System.Linq;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.Extensions;

public abstract class CollectionCachedSubjectBase<T, TCacheable> : CachedSubjectBase<IReadOnlyCollection<T>, T,
    TCacheable>
    where TCacheable : class, ICacheableItem
{
    protected CollectionCachedSubjectBase(ICacheService cacheService, ClearCacheReason clearCacheReason) : base(
        cacheService, clearCacheReason, new List<T>().AsReadOnly())
    {
    }

    public override void OnNext(IReadOnlyCollection<T> value)
    {
        // An empty list arriving over an empty list is ignored, so no clear or emission happens.
        // The null check stops value.Count from being read on null.
        if (value != null && Value.Count == 0 && value.Count == 0) return;

        // A null or empty list arriving over existing items clears the cache and emits the default
        // empty list.
        if (value.IsNullOrEmpty())
        {
            ClearCache();

            return;
        }

        var cacheableValue = value.Select(ConvertModelToCachedData).ToList();
        // Replaces the cached rows wholesale: old items disposed and their rows deleted before the
        // converted batch is added.
        DisposeAndDeleteValueFromCache();

        _cacheService.Add(cacheableValue);

        base.OnNext(value);
    }

    protected override void DisposeCurrentData()
    {
        if (Value.IsNullOrEmpty()) return;

        foreach (var disposable in Value.OfType<IDisposable>()) disposable.Dispose();
    }
}
