/*
 * Exercises the stream request handler that ApiPipeline creates, with Flurl's HttpTest capturing
 * outgoing calls and answering with canned responses. One test checks a successful download's
 * status, URL, file name and content, and checks that no ClientAppKey header goes out. The other
 * checks that a 404 maps to NotFound and yields an empty stream.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using Flurl.Http.Testing;
using Xunit;

namespace NORRATEC.Tests.ApiServiceCore
{
    public class StreamRequestHandlerTests
    {
        private static string Read(MemoryStream stream) => new StreamReader(stream).ReadToEnd();

        [Fact]
        public async Task GetAsync_downloads_the_content_of_an_absolute_url_without_signing_it()
        {
            var pipeline = new ApiPipeline();
            var imageUrl = new Uri(pipeline.Settings.ApiUrl + "v3/images/products/7.png");
            // HttpTest intercepts Flurl calls for the lifetime of this using scope and answers
            // them with the responses queued by RespondWith.
            using var http = new HttpTest();
            http.RespondWith("png-bytes");

            using var download = await pipeline.CreateStreamRequestHandler().GetAsync(imageUrl);

            Assert.Equal(HttpResponseStatusCode.Success, download.ResponseCode);
            Assert.Equal(imageUrl, download.Url);
            Assert.Equal("7.png", download.FileName);
            Assert.Equal("png-bytes", download.UseDataStream(Read));
            // Reading a second time must give the same text, so each UseDataStream call has to
            // supply the data from its start.
            Assert.Equal("png-bytes", download.UseDataStream(Read));
            var call = Assert.Single(http.CallLog);
            // The download must go out without the ClientAppKey header.
            Assert.False(call.HttpRequestMessage.Headers.Contains("ClientAppKey"));
        }

        [Fact]
        public async Task A_failed_download_carries_its_status_and_no_data()
        {
            var pipeline = new ApiPipeline();
            using var http = new HttpTest();
            http.RespondWith("missing", 404);

            using var download = await pipeline.CreateStreamRequestHandler().GetAsync(new Uri(pipeline.Settings.ApiUrl + "v3/images/1.png"));

            Assert.Equal(HttpResponseStatusCode.NotFound, download.ResponseCode);
            // On failure the stream is empty, so its length is zero rather than the length of the
            // 404 body.
            Assert.Equal(0L, download.UseDataStream(s => s.Length));
        }
    }
}
