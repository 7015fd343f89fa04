using System;
using System.Collections.Generic;
using System.Linq;
using CacheService.Abstraction;
using LiteDB;

namespace CacheService
{
    /// <summary>
    /// Keeps the records of each type in the LiteDB collection named after the type.
    /// </summary>
    public class LocalStorageService : ILocalStorageService
    {
        private readonly IDatabaseProvider _databaseProvider;

        public LocalStorageService(IDatabaseProvider databaseProvider)
        {
            _databaseProvider = databaseProvider;
        }

        /// <summary>
        /// LiteDB writes the new id back into LocalStorageId, so the item can be updated later.
        /// </summary>
        public void Insert<T>(T item) where T : class, ICacheableItem
        {
            item.TimeStamp = DateTime.UtcNow;
            GetCollection<T>().Insert(item);
        }

        public void Insert<T>(IEnumerable<T> items) where T : class, ICacheableItem
        {
            var list = items.ToList();
            var timeStamp = DateTime.UtcNow;
            foreach (var item in list) item.TimeStamp = timeStamp;

            GetCollection<T>().InsertBulk(list);
        }

        public void Update<T>(T item) where T : class, ICacheableItem
        {
            item.TimeStamp = DateTime.UtcNow;
            GetCollection<T>().Update(item);
        }

        public IEnumerable<T> GetAll<T>() where T : class, ICacheableItem => GetCollection<T>().FindAll().ToList();

        public T FirstOrDefault<T>() where T : class, ICacheableItem => GetCollection<T>().FindAll().FirstOrDefault();

        public void DeleteAll<T>() where T : class, ICacheableItem => GetCollection<T>().DeleteAll();

        public void DeleteAll()
        {
            var database = _databaseProvider.Database;
            foreach (var name in database.GetCollectionNames().ToList()) database.DropCollection(name);
        }

        /// <summary>
        /// The short type name: LiteDB takes no dots in collection names.
        /// </summary>
        private ILiteCollection<T> GetCollection<T>() => _databaseProvider.Database.GetCollection<T>(typeof(T).Name);
    }
}
