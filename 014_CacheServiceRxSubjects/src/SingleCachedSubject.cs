/*
 * Holds one cached item. Setting a value swaps the single stored row, and setting null clears it
 * back to the default.
 */
namespace CacheService.Rx.Subjects;

using System;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.Extensions;

public abstract class SingleCachedSubject<T, TCacheable> : CachedSubject<T, T, TCacheable> where TCacheable : class, ICacheableItem
{
    protected SingleCachedSubject(ICacheService cacheService, ClearCacheReason clearCacheReason, T defaultValue = default) : base(cacheService, clearCacheReason, defaultValue)
    {
    }

    public override void RetrieveFromCache()
    {
        if (!Value.IsNullOrEmpty()) return;
        
        var cachedItem = _cacheService.FirstOrDefault<TCacheable>();

        if (cachedItem == null) return;

        var item = ConvertCachedDataToModel(cachedItem);

        SynchronizedOnNext(item);
    }

    public override void OnNext(T value)
    {
        // Null arriving over null is ignored without touching the cache.
        if (Value == null && value == null) return;

        if (value == null)
        {
            ClearCache();
            return;
        }

        // This runs before base.OnNext, so the outgoing Value is disposed and its row deleted
        // before the new row is added.
        DisposeAndDeleteValueFromCache();
        var cachableValue = ConvertModelToCachedData(value);
        _cacheService.Add(cachableValue);

        base.OnNext(value);
    }

    protected override void DisposeCurrentData()
    {
        // Only values that implement IDisposable are disposed; others are left as they are.
        if (Value == null) return;

        if (Value is IDisposable disposable) disposable.Dispose();
    }
}
