using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using LiteDB;
using NORRATEC.Interfaces;

namespace CacheService
{
    /// <summary>
    /// A file held in the LiteDB file storage under its URL; the data is read from the storage on
    /// each request.
    /// </summary>
    public class CachedFile : INorratecCachedFile
    {
        /// <summary>
        /// How long a stored file counts as fresh.
        /// </summary>
        public static readonly TimeSpan Lifetime = TimeSpan.FromDays(1);

        private ILiteStorage<string> _storage;

        public CachedFile(ILiteStorage<string> storage, LiteFileInfo<string> fileInfo)
        {
            _storage = storage;
            Url = new Uri(fileInfo.Id);
            Filename = fileInfo.Filename;
            Timestamp = fileInfo.UploadDate;
        }

        public DateTime Timestamp { get; private set; }
        public bool IsExpired => DateTime.Now - Timestamp > Lifetime;
        public string Filename { get; private set; }
        public bool IsDownloading { get; set; }
        public Uri Url { get; private set; }

        public void UpdateData(INorratecCachedFile data)
        {
            Timestamp = data.Timestamp;
            Filename = data.Filename;
            Url = data.Url;
            if (data is CachedFile cachedFile) _storage = cachedFile._storage;
        }

        /// <summary>
        /// A copy of the stored data, or null when the file is no longer stored.
        /// </summary>
        public Stream GetDataStream()
        {
            var fileInfo = _storage.FindById(Url.ToString());
            if (fileInfo == null) return null;

            var stream = new MemoryStream();
            fileInfo.CopyTo(stream);
            stream.Position = 0;
            return stream;
        }

        public Task<Stream> GetDataStreamAsync(CancellationToken cancellationToken) =>
            Task.Run(GetDataStream, cancellationToken);
    }
}
