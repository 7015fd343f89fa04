/*
 * Returns cached image files by URL from two levels: an in-memory map keyed by URL text, backed by
 * a persistent cache service, with downloads through a stream handler on a miss. A fresh hit
 * returns at once; otherwise a per-URL semaphore serializes the slow path. On that path it
 * rechecks, downloads when nothing is cached, or returns the stale file while a background refresh
 * replaces its data. Each memory-cache write raises WhenCachedImageChanged, so subscribers see
 * updated files.
 */
using System;
using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using CacheService.Abstraction;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces;

namespace NORRATEC.Services
{
    public class ImageCacheService : IImageCacheService
    {
        private readonly ICacheService _cacheService;
        private readonly IStreamRequestHandler _streamRequestHandler;
        private readonly UrlSemaphoreProvider _urlSemaphoreProvider;
        private readonly AsyncHelper _asyncHelper;
        private readonly ImagesMemoryCache _memoryCache;

        public event Action<Uri, INorratecCachedFile> WhenCachedImageChanged;

        public ImageCacheService(ICacheService cacheService,
            IStreamRequestHandler streamRequestHandler,
            UrlSemaphoreProvider urlSemaphoreProvider,
            AsyncHelper asyncHelper)
        {
            _cacheService = cacheService;
            _streamRequestHandler = streamRequestHandler;
            _urlSemaphoreProvider = urlSemaphoreProvider;
            _asyncHelper = asyncHelper;
            _memoryCache = new ImagesMemoryCache();
        }

        public async Task<INorratecCachedFile> GetImageAsync(Uri imageUrl)
        {
            var cachedFile = GetCachedImage(imageUrl);

            // Null and expired entries both take the slow path, since null?.IsExpired is null,
            // which is not false.
            return cachedFile?.IsExpired == false
                ? cachedFile
                : await EnsureImageCacheAsync(imageUrl);
        }

        private INorratecCachedFile GetCachedImage(Uri imageUrl)
        {
            if (!_memoryCache.TryGetValue(imageUrl.ToString(), out var cachedFile))
            {
                cachedFile = _cacheService.GetCachedFile(imageUrl);
                // A persistent-cache hit is copied into memory; a null result is not stored, so
                // the next call reads the persistent cache again.
                AddOrUpdateToMemoryCache(imageUrl, cachedFile);
            }
            return cachedFile;
        }

        private async Task<INorratecCachedFile> EnsureImageCacheAsync(Uri imageUrl)
        {
            var semaphore = _urlSemaphoreProvider.GetSemaphore(imageUrl);
            await semaphore.WaitAsync();
            try
            {
                // Rechecked under the lock so a caller that waited behind a download finds that
                // result instead of downloading again.
                var cachedFile = GetCachedImage(imageUrl);

                if (cachedFile is null)
                {
                    return await DownloadImageAsync(imageUrl);
                }
                // IsDownloading stops a concurrent caller from starting a second refresh; it is
                // set before the background task starts and cleared in that task's finally block,
                // even on failure.
                if (cachedFile.IsExpired && cachedFile.IsDownloading == false)
                {
                    RefreshCachedFileInBackground(imageUrl, cachedFile);
                }

                return cachedFile;
            }
            finally
            {
                semaphore.Release();
            }
        }

        private INorratecCachedFile AddOrUpdateToMemoryCache(Uri url, INorratecCachedFile cachedFile)
        {
            if (cachedFile is null)
                return null;

            var file = _memoryCache.AddOrUpdate(url.ToString(), cachedFile,
                (_, existingFile) =>
                {
                    // The existing instance is kept and updated in place, so objects already
                    // handed to callers see the refreshed data.
                    if (existingFile != cachedFile)
                        existingFile.UpdateData(cachedFile);

                    return existingFile;
                });

            // Raised for promotions from the persistent cache as well as for downloads.
            WhenCachedImageChanged?.Invoke(url, file);
            return file;
        }

        private void RefreshCachedFileInBackground(Uri imageUrl, INorratecCachedFile cachedFile)
        {
            cachedFile.IsDownloading = true;
            _asyncHelper.FireTaskAndForget(() => RefreshCachedFileAsync(imageUrl, cachedFile));
        }

        private async Task<INorratecCachedFile> RefreshCachedFileAsync(Uri imageUrl, INorratecCachedFile cachedFile)
        {
            try
            {
                return await DownloadImageAsync(imageUrl);
            }
            finally
            {
                cachedFile.IsDownloading = false;
            }
        }

        private async Task<INorratecCachedFile> DownloadImageAsync(Uri imageUrl)
        {
            using (var downloadResult = await _streamRequestHandler.GetAsync(imageUrl))
            {
                // A null download result gives null, which GetImageAsync returns to its caller.
                return downloadResult is not null
                    ? CacheDownloadResult(downloadResult)
                    : null;
            }
        }

        private INorratecCachedFile CacheDownloadResult(INorratecDownloadResult downloadResult)
        {
            var result = _cacheService.CacheFile(downloadResult);
            return AddOrUpdateToMemoryCache(downloadResult.Url, result);
        }
    }
}
