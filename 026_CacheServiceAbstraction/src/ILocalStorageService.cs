using System.Collections.Generic;

namespace CacheService.Abstraction
{
    /// <summary>
    /// Record store with one collection per type.
    /// </summary>
    public interface ILocalStorageService
    {
        void Insert<T>(T item) where T : class, ICacheableItem;

        void Insert<T>(IEnumerable<T> items) where T : class, ICacheableItem;

        void Update<T>(T item) where T : class, ICacheableItem;

        IEnumerable<T> GetAll<T>() where T : class, ICacheableItem;

        T FirstOrDefault<T>() where T : class, ICacheableItem;

        void DeleteAll<T>() where T : class, ICacheableItem;

        /// <summary>
        /// Drops every collection.
        /// </summary>
        void DeleteAll();
    }
}
