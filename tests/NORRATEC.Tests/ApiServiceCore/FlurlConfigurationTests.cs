/*
 * Runs the app's Flurl configuration and checks what it changes: retries of transient statuses,
 * JSON that omits nulls, the global timeout, and a message handler built from proxy and pinning
 * settings. Configure changes JsonConvert.DefaultSettings and FlurlHttp.GlobalSettings for the
 * whole process. The constructor applies it before each test, and Dispose puts back the JSON
 * defaults captured beforehand and resets Flurl's global settings.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Core.Authentication;
using ApiService.Core.Configuration;
using ApiService.Core.Handlers;
using ApiService.Core.Models;
using ApiService.Core.Policies;
using Flurl;
using Flurl.Http;
using Newtonsoft.Json;
using NORRATEC.Tests.Foundation;
using Xunit;

namespace NORRATEC.Tests.ApiServiceCore
{
    /// <summary>
    /// Configure sets process-wide JSON and HTTP settings, so these tests run alone and put the
    /// defaults back afterwards.
    /// </summary>
    [Collection(ProcessWideStateCollection.Name)]
    public class FlurlConfigurationTests : IDisposable
    {
        /// <summary>
        /// Captured by the field initializer, which runs before the constructor calls Configure, so
        /// this holds the settings from before the tests ran.
        /// </summary>
        private readonly Func<JsonSerializerSettings> _jsonDefaults = JsonConvert.DefaultSettings;

        public FlurlConfigurationTests()
        {
            // As the app does at its start, before any request.
            new FlurlConfigurator(new RetryPolicyFactoryProvider(new TestAppAuthModel())).Configure();
        }

        public void Dispose()
        {
            JsonConvert.DefaultSettings = _jsonDefaults;
            FlurlHttp.GlobalSettings.ResetDefaults();
        }

        [Fact]
        public async Task The_configured_client_retries_transient_failures_sends_json_without_nulls_and_waits_60_seconds()
        {
            var attempts = 0;
            // Interlocked keeps the count correct if requests arrive on different threads. Calls 1
            // and 2 get 503, and call 3 gets 201, so a retrying client makes exactly 3 requests,
            // each with the same body.
            using var server = new LoopbackServer(_ => Interlocked.Increment(ref attempts) <= 2
                ? (503, "")
                : (201, "{\"Id\":5,\"Name\":\"Mocha\",\"Unknown\":1}"));
            var pipeline = new ApiPipeline();
            pipeline.Settings.ApiUrl = server.BaseUrl + "api/";

            var result = await pipeline.CreateRequestHandler().ExecuteAsync(
                new PostRequestInfo<RequestHandlerTests.Item>(new Url("v3").AppendPathSegment("items"), new RequestHandlerTests.Item { Name = "Mocha" }));

            Assert.Equal(HttpResponseStatusCode.Created, result.ResponseCode);
            Assert.Equal(5, result.Response.Id);
            Assert.Equal(3, server.Requests.Count);
            // {"Name":"Mocha"} shows that the null Id and Note were left out; the unknown response
            // field is ignored when the response is read.
            Assert.All(server.Requests, r => Assert.Equal(("POST", "/api/v3/items", "{\"Name\":\"Mocha\"}"), (r.Method, r.PathAndQuery, r.Body)));
            Assert.Equal(TimeSpan.FromSeconds(60), FlurlHttp.GlobalSettings.Timeout);
        }

        /// <summary>
        /// 500 counts as transient and is tried 1 + RetryCount times; 404 is not retried and is
        /// sent only once. In both cases the final status code comes back unchanged.
        /// </summary>
        [Theory]
        [InlineData(500, 1 + RetryPolicyFactoryProvider.RetryCount)]
        [InlineData(404, 1)]
        public async Task Only_transient_statuses_are_retried_and_at_most_three_times(int status, int expectedAttempts)
        {
            using var server = new LoopbackServer(_ => (status, ""));
            var pipeline = new ApiPipeline();
            pipeline.Settings.ApiUrl = server.BaseUrl + "api/";

            var result = await pipeline.CreateRequestHandler().GetAsync<bool>("v3/flag", CancellationToken.None);

            Assert.Equal(status, (int)result.ResponseCode);
            Assert.Equal(expectedAttempts, server.Requests.Count);
        }

        /// <summary>
        /// A host with a numeric port gives a proxy, while the non-numeric port "eighty" gives
        /// none. A primary pin alone is enough to set a certificate validation callback.
        /// </summary>
        [Theory]
        [InlineData("localhost", "8080", null, true, false)]
        [InlineData("localhost", "eighty", null, false, false)]
        [InlineData(null, null, "pinned-key", false, true)]
        public void The_message_handler_uses_the_proxy_and_pinning_the_authenticator_carries_only_when_set(string host, string port, string pin, bool proxied, bool pinned)
        {
            // The Authenticator wraps the model and serves as the settings that
            // RetryPolicyFactoryProvider reads.
            var settings = new Authenticator(new TestAppAuthModel { ProxyHost = host, ProxyPort = port, ApiSslPublicKey = pin }, new TestAuthManager());

            var handler = Assert.IsType<PollyHandler>(new RetryPolicyFactoryProvider(settings).GetPollyFactory().CreateMessageHandler());

            // The Polly handler wraps a plain HttpClientHandler, which carries the proxy and the
            // validation callback.
            var inner = Assert.IsType<HttpClientHandler>(handler.InnerHandler);
            Assert.Equal(proxied, inner.Proxy != null);
            Assert.Equal(pinned, inner.ServerCertificateCustomValidationCallback != null);
        }
    }
}
