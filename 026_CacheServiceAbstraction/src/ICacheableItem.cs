using System;

namespace CacheService.Abstraction
{
    /// <summary>
    /// A record the cache service can store: one row of the collection of its type.
    /// </summary>
    public interface ICacheableItem
    {
        /// <summary>
        /// Local storage entity id - primary key, given by the store on insert
        /// </summary>
        int LocalStorageId { get; set; }

        /// <summary>
        /// Last time the item was cached
        /// </summary>
        DateTime TimeStamp { get; set; }
    }
}
