/*
 * Checks IImageCacheService against a LoopbackServer, counting HTTP requests to show when the
 * network is used. A downloaded image comes back as the same object on a repeat request, can be
 * read again through another resolved service, and is kept in ICacheService. A failed response
 * caches nothing, so the next request goes to the server again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using CacheService.Abstraction;
using NORRATEC.Interfaces;
using NORRATEC.Tests.ApiServiceCore;
using Xunit;

namespace NORRATEC.Tests.NorratecServices
{
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class ImageCacheTests : ServicesTestBase
    {
        /// <summary>
        /// Disposing the reader also disposes the stream from GetDataStream.
        /// </summary>
        private static string Read(INorratecCachedFile file)
        {
            using var reader = new StreamReader(file.GetDataStream());
            return reader.ReadToEnd();
        }

        [Fact]
        public async Task An_image_is_downloaded_once_then_served_from_memory_and_disk()
        {
            using var imageServer = new LoopbackServer(_ => (200, "latte-png"));
            var url = new Uri(imageServer.BaseUrl + "images/latte.png");
            var images = Resolve<IImageCacheService>();
            var changes = new List<Uri>();
            // The event is expected to fire once, for the download only.
            images.WhenCachedImageChanged += (changedUrl, _) => changes.Add(changedUrl);

            var downloaded = await images.GetImageAsync(url);
            var fromMemory = await images.GetImageAsync(url);
            // Resolving the service again must still not cause a second request, as the single
            // request assertion shows.
            var fromDisk = await Resolve<IImageCacheService>().GetImageAsync(url);

            Assert.Single(imageServer.Requests);
            Assert.Equal("latte-png", Read(downloaded));
            Assert.Same(downloaded, fromMemory);
            Assert.Equal("latte-png", Read(fromDisk));
            Assert.Equal(new[] { url }, changes);
            Assert.NotNull(Resolve<ICacheService>().GetCachedFile(url));
        }

        [Fact]
        public async Task A_failed_download_caches_nothing_and_the_next_request_tries_again()
        {
            var status = 404;
            // The lambda captures status, so changing it later changes the server's next answer.
            using var imageServer = new LoopbackServer(_ => (status, "mocha-png"));
            var url = new Uri(imageServer.BaseUrl + "images/mocha.png");
            var images = Resolve<IImageCacheService>();

            // A 404 gives null and leaves no entry in the cache.
            Assert.Null(await images.GetImageAsync(url));
            Assert.Null(Resolve<ICacheService>().GetCachedFile(url));

            // With nothing cached, the retry goes to the server again, which makes two requests in
            // total.
            status = 200;
            Assert.Equal("mocha-png", Read(await images.GetImageAsync(url)));
            Assert.Equal(2, imageServer.Requests.Count);
        }
    }
}
