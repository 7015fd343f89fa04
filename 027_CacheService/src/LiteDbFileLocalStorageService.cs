using System;
using CacheService.Abstraction;
using LiteDB;
using NORRATEC.Interfaces;

namespace CacheService
{
    /// <summary>
    /// Keeps downloaded files in the LiteDB file storage, with the URL as the file id.
    /// </summary>
    public class LiteDbFileLocalStorageService : IFileLocalStorageService
    {
        private const string FilesCollection = "_files";
        private const string ChunksCollection = "_chunks";

        private readonly IDatabaseProvider _databaseProvider;

        public LiteDbFileLocalStorageService(IDatabaseProvider databaseProvider)
        {
            _databaseProvider = databaseProvider;
        }

        public INorratecCachedFile Get(Uri url)
        {
            var storage = GetStorage();
            var fileInfo = storage.FindById(url.ToString());

            return fileInfo == null ? null : new CachedFile(storage, fileInfo);
        }

        /// <summary>
        /// Replaces the file stored under the same URL; a download without data stores nothing and
        /// gives null.
        /// </summary>
        public INorratecCachedFile Save(INorratecDownloadResult downloadResult)
        {
            var storage = GetStorage();
            var id = downloadResult.Url.ToString();
            // LiteDB needs a file name; a URL without a last path segment is named by itself.
            var fileName = string.IsNullOrEmpty(downloadResult.FileName) ? id : downloadResult.FileName;
            var fileInfo = downloadResult.UseDataStream(stream => stream.Length == 0
                ? null
                : storage.Upload(id, fileName, stream));

            return fileInfo == null ? null : new CachedFile(storage, fileInfo);
        }

        public void DeleteAll()
        {
            var storage = GetStorage();
            foreach (var fileInfo in storage.FindAll()) storage.Delete(fileInfo.Id);
        }

        private ILiteStorage<string> GetStorage() =>
            _databaseProvider.Database.GetStorage<string>(FilesCollection, ChunksCollection);
    }
}
