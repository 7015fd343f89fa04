/*
 * Checks RequestHandler end to end through Flurl's HttpTest, which intercepts calls and records
 * them without any network. Tests check the final URL, the verb, the body and the auth headers,
 * and how statuses, timeouts, cancellation, path-mapped JSON, an unsignable URL and a TLS failure
 * come back as results. The cancellation test uses a LoopbackServer instead. The TLS test puts a
 * failing handler on the client that the pipeline's shared factory gives for the API host.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;
using ApiService.Core.Authentication;
using ApiService.Core.Converters;
using ApiService.Core.Extensions;
using ApiService.Core.Models;
using Flurl;
using Flurl.Http;
using Flurl.Http.Configuration;
using Flurl.Http.Testing;
using Newtonsoft.Json;
using Xunit;

namespace NORRATEC.Tests.ApiServiceCore
{
    public class RequestHandlerTests
    {
        public class Item
        {
            public int? Id { get; set; }
            public string Name { get; set; }
            public string Note { get; set; }
        }

        private static Url ItemUrl => new Url("v3").AppendPathSegments("items", 7).SetQueryParam("locationNo", 3);

        /// <summary>
        /// The expected ClientAppSignature is an HMAC-SHA256 keyed by the API key, taken over the
        /// URL from "/api/" onward, a newline, and the body, then Base64-encoded. For a GET with
        /// the default URL, the signed text is "/api/v3/items/7?locationNo=3\n" followed by
        /// nothing.
        /// </summary>
        private static string Signature(string apiKey, string url, string body)
        {
            using var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(apiKey));
            // IndexOf gives -1 when "/api/" is absent, and Substring would then throw; the callers
            // here always pass a URL that contains it.
            var signed = url.Substring(url.IndexOf("/api/", StringComparison.Ordinal)) + "\n" + body;
            return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(signed)));
        }

        /// <summary>
        /// Returns null when the header is missing; Single throws if the header was sent more than
        /// once.
        /// </summary>
        private static string Header(FlurlCall call, string name) =>
            call.HttpRequestMessage.Headers.TryGetValues(name, out var values) ? values.Single() : null;

        [Theory]
        [InlineData("GET")]
        [InlineData("POST")]
        [InlineData("PUT")]
        [InlineData("DELETE")]
        public async Task ExecuteAsync_sends_a_signed_request_of_the_logged_in_user_and_reads_the_answer(string verb)
        {
            var pipeline = new ApiPipeline();
            // A stored token makes the handler add it as a Bearer Authorization header.
            pipeline.AuthManager.AuthData = new AuthData("member-jwt", Guid.NewGuid());
            var handler = pipeline.CreateRequestHandler();
            var body = new Item { Name = "Latte" };
            using var http = new HttpTest();
            // Every verb gets the same 201 JSON answer, so only the request side differs between
            // cases.
            http.RespondWithJson(new Item { Id = 7, Name = "Latte" }, 201);

            var result = verb switch
            {
                "GET" => await handler.ExecuteAsync(new GetRequestInfo<Item>(ItemUrl), CancellationToken.None),
                "POST" => await handler.ExecuteAsync(new PostRequestInfo<Item>(ItemUrl, body)),
                "PUT" => await handler.ExecuteAsync(new PutRequestInfo<Item>(ItemUrl, body)),
                _ => await handler.ExecuteAsync(new DeleteRequestInfo<Item>(ItemUrl, body)),
            };

            Assert.True(result.IsSuccess);
            Assert.Equal(HttpResponseStatusCode.Created, result.ResponseCode);
            Assert.Equal(7, result.Response.Id);
            var call = Assert.Single(http.CallLog);
            var url = pipeline.Settings.ApiUrl + "v3/items/7?locationNo=3";
            // GET sends no body, so its signature covers an empty body. The other verbs send every
            // property, nulls included, because these tests do not run the Flurl configuration
            // that drops nulls.
            var sentBody = verb == "GET" ? "" : "{\"Id\":null,\"Name\":\"Latte\",\"Note\":null}";
            Assert.Equal(url, call.Request.Url.ToString());
            Assert.Equal(verb, call.HttpRequestMessage.Method.Method);
            Assert.Equal(sentBody, call.RequestBody ?? "");
            Assert.Equal("Bearer member-jwt", Header(call, "Authorization"));
            Assert.Equal(pipeline.Settings.ApiKey, Header(call, "ClientAppKey"));
            Assert.Equal(Signature(pipeline.Settings.ApiKey, url, sentBody), Header(call, "ClientAppSignature"));
        }

        [Fact]
        public async Task Without_a_logged_in_user_the_request_is_signed_but_carries_no_bearer_token()
        {
            var pipeline = new ApiPipeline();
            using var http = new HttpTest();
            http.RespondWithJson(true);

            var result = await pipeline.CreateRequestHandler().GetAsync<bool>(ItemUrl, CancellationToken.None);

            Assert.True(result.Response);
            var call = Assert.Single(http.CallLog);
            // With AuthData null the handler adds no Authorization header, but it still signs the
            // request with the app key.
            Assert.Null(call.HttpRequestMessage.Headers.Authorization);
            Assert.NotNull(Header(call, "ClientAppSignature"));
        }

        [Fact]
        public async Task A_failed_status_gives_no_data_and_no_success()
        {
            using var http = new HttpTest();
            // A body that would parse is ignored on a failed status: Response stays null and no
            // exception is recorded.
            http.RespondWithJson(new Item { Id = 1 }, 404);

            var result = await new ApiPipeline().CreateRequestHandler().ExecuteAsync(new GetRequestInfo<Item>(ItemUrl), CancellationToken.None);

            Assert.Equal(HttpResponseStatusCode.NotFound, result.ResponseCode);
            Assert.Null(result.Response);
            Assert.Null(result.Exception);
            Assert.False(result.IsSuccess);
        }

        [Fact]
        public async Task A_timeout_answers_RequestTimeout()
        {
            using var http = new HttpTest();
            // Flurl's simulated timeout comes back as the RequestTimeout code rather than as a
            // thrown exception.
            http.SimulateTimeout();

            var result = await new ApiPipeline().CreateRequestHandler().ExecuteAsync(new PostRequestInfo<Item>(ItemUrl, new Item()));

            Assert.Equal(HttpResponseStatusCode.RequestTimeout, result.ResponseCode);
            Assert.False(result.IsSuccess);
        }

        [Fact]
        public async Task A_cancelled_request_or_download_is_no_success()
        {
            using var server = new LoopbackServer(_ => (200, "{\"Id\":1}"));
            var pipeline = new ApiPipeline();
            pipeline.Settings.ApiUrl = server.BaseUrl + "api/";
            using var cancelled = new CancellationTokenSource();
            // Cancelled before either call, so neither the request nor the download can complete,
            // and both results carry the exception.
            cancelled.Cancel();

            var result = await pipeline.CreateRequestHandler().ExecuteAsync(new GetRequestInfo<Item>(ItemUrl), cancelled.Token);
            using var download = await pipeline.CreateStreamRequestHandler().GetAsync(new Uri(server.BaseUrl + "api/v3/images/1.png"), cancelled.Token);

            Assert.False(result.IsSuccess);
            Assert.Null(result.Response);
            Assert.NotNull(result.Exception);
            Assert.False(download.ResponseCode.IsValidResponseCode());
            Assert.NotNull(download.Exception);
        }

        /// <summary>
        /// JsonPathConverter reads each dotted JsonProperty name as a path into nested objects, so
        /// "address.city" reads the city field inside address.
        /// </summary>
        [JsonConverter(typeof(JsonPathConverter))]
        public class Venue
        {
            [JsonProperty("address.city")]
            public string City { get; set; }
        }

        public class Pickup
        {
            public Venue From { get; set; }
            public Venue To { get; set; }
        }

        [Fact]
        public async Task A_path_mapped_model_reads_nested_values_and_a_null_one_as_null()
        {
            using var http = new HttpTest();
            // The raw body is served as-is: From has a nested address, and To is an explicit JSON
            // null.
            http.RespondWith("{\"From\":{\"address\":{\"city\":\"Hobart\"}},\"To\":null}");

            var result = await new ApiPipeline().CreateRequestHandler().ExecuteAsync(new GetRequestInfo<Pickup>(ItemUrl), CancellationToken.None);

            Assert.Null(result.Exception);
            Assert.Equal("Hobart", result.Response.From.City);
            // A null object in the JSON gives a null Venue, not an empty one.
            Assert.Null(result.Response.To);
        }

        [Fact]
        public void Collection_query_parameters_drop_the_leading_separator_and_an_empty_collection_gives_none()
        {
            // With true, the first "id=" gets no leading separator; an empty collection gives an
            // empty string, not a lone separator.
            Assert.Equal("id=1&id=2", new[] { 1, 2 }.ToUrlParameter("id", true));
            Assert.Equal("", new int[0].ToUrlParameter("id", true));
        }

        [Fact]
        public async Task An_api_url_without_the_api_path_cannot_be_signed_and_nothing_is_sent()
        {
            var pipeline = new ApiPipeline();
            pipeline.Settings.ApiUrl = pipeline.Settings.ApiUrl.Replace("/api/", "/");
            using var http = new HttpTest();

            var result = await pipeline.CreateRequestHandler().ExecuteAsync(new GetRequestInfo<Item>(ItemUrl), CancellationToken.None);

            Assert.IsType<ArgumentException>(result.Exception);
            Assert.Equal(HttpResponseStatusCode.UnknownError, result.ResponseCode);
            Assert.False(result.IsSuccess);
            // The signing error is caught into the result as UnknownError before anything is sent,
            // so HttpTest logs no call.
            Assert.Empty(http.CallLog);
        }

        /// <summary>
        /// Its handler throws an HttpRequestException wrapping an AuthenticationException on every
        /// send, the same shape as a failed TLS handshake, so no request reaches any server.
        /// </summary>
        private sealed class FailingTlsClientFactory : DefaultHttpClientFactory
        {
            public override HttpMessageHandler CreateMessageHandler() => new FailingTlsHandler();

            private sealed class FailingTlsHandler : HttpMessageHandler
            {
                protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken) =>
                    throw new HttpRequestException("handshake", new AuthenticationException("pin mismatch"));
            }
        }

        [Fact]
        public async Task A_certificate_failure_is_returned_and_reported_to_the_ssl_error_handler()
        {
            var pipeline = new ApiPipeline();
            // Set on the client the shared factory returns for the API host, which is the client
            // the handler created next uses.
            pipeline.ClientFactory.Get(new Url(pipeline.Settings.ApiUrl).Host).Settings.HttpClientFactory = new FailingTlsClientFactory();

            var result = await pipeline.CreateRequestHandler().ExecuteAsync(new GetRequestInfo<Item>(ItemUrl), CancellationToken.None);

            Assert.IsType<FlurlHttpException>(result.Exception);
            Assert.False(result.IsSuccess);
            // WaitAsync fails the test with a TimeoutException if the SSL error handler is not
            // called within 5 seconds.
            Assert.True(await pipeline.SslErrorHandler.Called.Task.WaitAsync(TimeSpan.FromSeconds(5)));
        }
    }
}
