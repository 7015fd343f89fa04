/*
 * Tests the cache for downloaded files, which are keyed by URL. A successful download is stored
 * and its bytes read back after a restart, and a download without data stores nothing. Caching a
 * URL again replaces its bytes, and a FirstRun clear removes them. The Cache helper wraps a byte
 * array in a download result, and Read drains a stream into an array so contents can be compared.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Core.Models;
using CacheService.Abstraction.Enums;
using NORRATEC.Interfaces;
using Xunit;

namespace NORRATEC.Tests.Cache
{
    public class CachedFileTests
    {
        private static readonly Uri ImageUrl = new Uri("http://images.test/products/7.png");

        private static INorratecCachedFile Cache(CacheContainer app, params byte[] data)
        {
            // The download result is disposed on return, so the cached file must not depend on its
            // stream.
            using var download = new NorratecDownloadResult(ImageUrl, HttpResponseStatusCode.Success, new MemoryStream(data));
            return app.Cache.CacheFile(download);
        }

        private static byte[] Read(Stream stream)
        {
            using var copy = new MemoryStream();
            stream.CopyTo(copy);
            return copy.ToArray();
        }

        [Fact]
        public async Task A_downloaded_file_is_stored_under_its_url_and_read_back_after_a_restart()
        {
            using var folder = new CacheFolder();
            using (var app = folder.Start())
            {
                var cached = Cache(app, 1, 2, 3);

                // The filename is the last segment of the URL path, and a freshly cached file is
                // not expired.
                Assert.Equal(("7.png", ImageUrl, false), (cached.Filename, cached.Url, cached.IsExpired));
            }

            using (var app = folder.Start())
            {
                var file = app.Cache.GetCachedFile(ImageUrl);

                Assert.Equal(("7.png", false), (file.Filename, file.IsExpired));
                Assert.Equal(new byte[] { 1, 2, 3 }, Read(file.GetDataStream()));
                // The synchronous and asynchronous readers must return the same bytes.
                Assert.Equal(new byte[] { 1, 2, 3 }, Read(await file.GetDataStreamAsync(CancellationToken.None)));
            }
        }

        [Fact]
        public void A_download_without_data_stores_nothing_and_an_unknown_url_has_no_file()
        {
            using var folder = new CacheFolder();
            using var app = folder.Start();
            // A NotFound result without a stream makes CacheFile return null and leaves no entry
            // for the URL.
            using var failed = new NorratecDownloadResult(ImageUrl, HttpResponseStatusCode.NotFound);

            Assert.Null(app.Cache.CacheFile(failed));
            Assert.Null(app.Cache.GetCachedFile(ImageUrl));
        }

        [Fact]
        public void Caching_a_url_again_replaces_its_data_and_an_older_file_object_takes_the_update()
        {
            using var folder = new CacheFolder();
            using var app = folder.Start();
            var old = Cache(app, 1, 2, 3);

            var fresh = Cache(app, 9);
            // The older object keeps its own state until UpdateData copies the data and Timestamp
            // from the fresh one.
            old.UpdateData(fresh);

            // The lookup by URL gives the new bytes, so the URL has one entry, replaced rather
            // than duplicated.
            Assert.Equal(new byte[] { 9 }, Read(app.Cache.GetCachedFile(ImageUrl).GetDataStream()));
            Assert.Equal(new byte[] { 9 }, Read(old.GetDataStream()));
            Assert.Equal(fresh.Timestamp, old.Timestamp);
        }

        [Fact]
        public void A_file_dropped_by_a_first_run_clear_has_no_data_left()
        {
            using var folder = new CacheFolder();
            using var app = folder.Start();
            var file = Cache(app, 1);

            app.Cache.ClearCache(ClearCacheReason.FirstRun);

            // A file object obtained before the clear gives null from GetDataStream, not its
            // earlier bytes.
            Assert.Null(file.GetDataStream());
        }
    }
}
