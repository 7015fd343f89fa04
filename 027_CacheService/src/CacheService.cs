using System;
using System.Collections.Generic;
using System.Linq;
using CacheService.Abstraction;
using CacheService.Abstraction.Enums;
using NORRATEC.Interfaces;

namespace CacheService
{
    /// <summary>
    /// Cache of records by type and of downloaded files over the local storages. The holders to
    /// clear are asked for only when a clear runs, since they themselves use this service.
    /// </summary>
    public class CacheService : ICacheService
    {
        private readonly ILocalStorageService _localStorageService;
        private readonly IFileLocalStorageService _fileLocalStorageService;
        private readonly Func<IClearCache[]> _clearCacheParticipants;

        public CacheService(ILocalStorageService localStorageService,
            IFileLocalStorageService fileLocalStorageService,
            Func<IClearCache[]> clearCacheParticipants)
        {
            _localStorageService = localStorageService;
            _fileLocalStorageService = fileLocalStorageService;
            _clearCacheParticipants = clearCacheParticipants;
        }

        public void Add<T>(T item) where T : class, ICacheableItem => _localStorageService.Insert(item);

        public void Add<T>(IEnumerable<T> items) where T : class, ICacheableItem => _localStorageService.Insert(items);

        public void Update<T>(T item) where T : class, ICacheableItem => _localStorageService.Update(item);

        public IEnumerable<T> Get<T>() where T : class, ICacheableItem => _localStorageService.GetAll<T>();

        public T FirstOrDefault<T>() where T : class, ICacheableItem => _localStorageService.FirstOrDefault<T>();

        public void Delete<T>() where T : class, ICacheableItem => _localStorageService.DeleteAll<T>();

        /// <summary>
        /// A first run of a new build clears every holder and then drops all records and files,
        /// since stored shapes may have changed; any other reason clears only the holders
        /// registered with it.
        /// </summary>
        public void ClearCache(ClearCacheReason reason)
        {
            var isFirstRun = reason == ClearCacheReason.FirstRun;

            foreach (var participant in _clearCacheParticipants().Where(p => isFirstRun || p.ClearCacheReason == reason))
                participant.ClearCache();

            if (!isFirstRun) return;

            _localStorageService.DeleteAll();
            _fileLocalStorageService.DeleteAll();
        }

        public INorratecCachedFile GetCachedFile(Uri url) => _fileLocalStorageService.Get(url);

        public INorratecCachedFile CacheFile(INorratecDownloadResult result) => _fileLocalStorageService.Save(result);
    }
}
