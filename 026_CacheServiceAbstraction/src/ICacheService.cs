using System;
using System.Collections.Generic;
using CacheService.Abstraction.Enums;
using NORRATEC.Interfaces;

namespace CacheService.Abstraction
{
    /// <summary>
    /// Persistent cache: one collection of records per cacheable type, plus downloaded files by
    /// URL.
    /// </summary>
    public interface ICacheService
    {
        void Add<T>(T item) where T : class, ICacheableItem;

        void Add<T>(IEnumerable<T> items) where T : class, ICacheableItem;

        /// <summary>
        /// Replaces the stored record with the same LocalStorageId.
        /// </summary>
        void Update<T>(T item) where T : class, ICacheableItem;

        IEnumerable<T> Get<T>() where T : class, ICacheableItem;

        /// <summary>
        /// The first stored record of T, or null when there is none.
        /// </summary>
        T FirstOrDefault<T>() where T : class, ICacheableItem;

        /// <summary>
        /// Deletes every stored record of T.
        /// </summary>
        void Delete<T>() where T : class, ICacheableItem;

        /// <summary>
        /// Clears every IClearCache whose reason matches (all of them on FirstRun, which also drops
        /// every stored record and file).
        /// </summary>
        void ClearCache(ClearCacheReason reason);

        /// <summary>
        /// The stored file of the URL, or null when there is none.
        /// </summary>
        INorratecCachedFile GetCachedFile(Uri url);

        /// <summary>
        /// Stores the downloaded file under its URL; null when the download holds no data.
        /// </summary>
        INorratecCachedFile CacheFile(INorratecDownloadResult result);
    }
}
