using System;
using LiteDB;

namespace CacheService.Abstraction
{
    /// <summary>
    /// Base of the cache records; subclasses copy their model in a constructor and keep a
    /// parameterless one for LiteDB.
    /// </summary>
    public abstract class CacheableItem : ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key
        /// </summary>
        [BsonId]
        public int LocalStorageId { get; set; }

        /// <summary>
        /// Last time the item was cached
        /// </summary>
        public DateTime TimeStamp { get; set; }

        protected CacheableItem()
        {
        }
    }
}
