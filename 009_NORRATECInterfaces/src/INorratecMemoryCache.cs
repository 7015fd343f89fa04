/*
 * A key-value cache with TryGetValue lookup, and AddOrUpdate taking an add value and an update
 * factory.
 */
namespace NORRATEC.Interfaces
{
    public interface INorratecMemoryCache<TKey, TValue>
    {
        TValue AddOrUpdate(TKey key, TValue addValue, System.Func<TKey, TValue, TValue> updateValueFactory);
        bool TryGetValue(TKey key, out TValue value);
    }
}
