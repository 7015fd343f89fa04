/*
 * Checks ServiceCaller against a LoopbackServer: it calls an absolute URL with the given
 * Authorization scheme and parameter, sends JSON bodies for POST, PUT and DELETE, and reads the
 * JSON answer. Error statuses keep their code and a parseable body. An unreadable body gives no
 * data, and a call that throws is logged once and answers UnknownError.
 */
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Core.Enums;
using ApiService.Core.Handlers;
using ApiService.Core.Interfaces;
using Xunit;

namespace NORRATEC.Tests.ApiServiceCore
{
    public class ServiceCallerTests
    {
        public class Sync
        {
            public string Status { get; set; }
            public int Items { get; set; }
        }

        /// <summary>
        /// Sent as the Authorization header "Bearer taguchi-token".
        /// </summary>
        private sealed class BearerAuthentication : IServiceAuthentication
        {
            public string Scheme => "Bearer";
            public string Parameter => "taguchi-token";
        }

        [Theory]
        [InlineData(null)]
        [InlineData(SendActionType.Post)]
        [InlineData(SendActionType.Put)]
        [InlineData(SendActionType.Delete)]
        public async Task Calls_the_url_with_its_authorization_and_reads_the_json_answer(SendActionType? action)
        {
            using var server = new LoopbackServer(_ => (200, "{\"Status\":\"ok\",\"Items\":2}"));
            var caller = new ServiceCaller(new TestLogger());
            var url = server.BaseUrl + "subscribers/5?list=1";

            // A null action means GET; any other value goes through SendAsync with that verb,
            // whose name in upper case is the HTTP method expected.
            var result = action == null
                ? await caller.GetAsync<Sync>(url, new BearerAuthentication())
                : await caller.SendAsync<Sync>(url, new BearerAuthentication(), action.Value, new Sync { Status = "new" });

            Assert.Equal(HttpResponseStatusCode.Success, result.ResponseCode);
            Assert.Equal(("ok", 2), (result.Response.Status, result.Response.Items));
            Assert.True(server.Requests.TryDequeue(out var request));
            Assert.Equal(action?.ToString().ToUpperInvariant() ?? "GET", request.Method);
            Assert.Equal("/subscribers/5?list=1", request.PathAndQuery);
            Assert.Equal("Bearer taguchi-token", request.Headers["Authorization"]);
            // GET sends an empty body; the sends serialize Sync with Items at its int default of
            // 0.
            Assert.Equal(action == null ? "" : "{\"Status\":\"new\",\"Items\":0}", request.Body);
        }

        [Fact]
        public async Task An_error_status_keeps_its_code_and_its_json_body()
        {
            using var server = new LoopbackServer(_ => (400, "{\"Status\":\"invalid\"}"));

            // No authentication and a null body are both accepted.
            var result = await new ServiceCaller(new TestLogger()).SendAsync<Sync>(server.BaseUrl + "sync", null, SendActionType.Post, null);

            Assert.Equal(HttpResponseStatusCode.BadRequest, result.ResponseCode);
            Assert.Equal("invalid", result.Response.Status);
            Assert.False(result.IsSuccess);
        }

        [Fact]
        public async Task An_error_status_with_a_page_for_its_body_keeps_its_code()
        {
            // An HTML body cannot be read as Sync, so Response is null, but the 502 code is still
            // returned.
            using var server = new LoopbackServer(_ => (502, "<html><body>Bad Gateway</body></html>"));

            var result = await new ServiceCaller(new TestLogger()).GetAsync<Sync>(server.BaseUrl + "sync", null);

            Assert.Equal(HttpResponseStatusCode.BadGateway, result.ResponseCode);
            Assert.Null(result.Response);
        }

        [Fact]
        public async Task A_call_that_throws_is_logged_and_answers_UnknownError()
        {
            var logger = new TestLogger();
            string url;
            // The server is disposed before the call, so its port refuses the connection and the
            // call throws.
            using (var server = new LoopbackServer(_ => (200, "{}")))
            {
                url = server.BaseUrl + "sync";
            }

            var result = await new ServiceCaller(logger).GetAsync<Sync>(url, new BearerAuthentication());

            Assert.Equal(HttpResponseStatusCode.UnknownError, result.ResponseCode);
            Assert.Null(result.Response);
            Assert.Single(logger.Errors);
        }
    }
}
