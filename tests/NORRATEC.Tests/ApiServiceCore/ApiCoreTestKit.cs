/*
 * Test doubles and a real loopback HTTP server that let the tests drive the API request pipeline
 * without a device or a backend. ApiPipeline gives every test one shared settings object, auth
 * store, logger, SSL error handler and Flurl client factory. Handlers built from it all see the
 * same instances, so a test changes Settings.ApiUrl or AuthManager.AuthData before it creates a
 * handler, and reads Logger.Errors or SslErrorHandler.Called afterwards. LoopbackServer answers
 * each request from a callback and keeps a RecordedRequest of it, so tests can check method, path,
 * headers and body as they crossed the wire.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Handlers;
using ApiService.Core.Interfaces;
using Flurl.Http.Configuration;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;

namespace NORRATEC.Tests.ApiServiceCore
{
    /// <summary>
    /// The connection settings the app supplies; the API URL is a setting with the design's default.
    /// </summary>
    internal sealed class TestAppAuthModel : IAppAuthModel
    {
        public const string DefaultApiUrl = "http://127.0.0.1:5080/api/";

        /// <summary>
        /// Read from the NORRATEC_API_URL environment variable when it is set, else the loopback
        /// default. Loopback tests overwrite it with their server's URL, and the signing tests
        /// expect it to contain "/api/".
        /// </summary>
        public string ApiUrl { get; set; } = Environment.GetEnvironmentVariable("NORRATEC_API_URL") ?? DefaultApiUrl;
        public string ApiKey { get; set; } = "test-client-app-key";
        public string ApiSslPublicKey { get; set; }
        public string FallbackApiSslPublicKey { get; set; }
        public string ProxyHost { get; set; }
        public string ProxyPort { get; set; }
    }

    /// <summary>
    /// In-memory auth data in place of the device's secure storage; default AuthData = nobody logged in.
    /// </summary>
    internal sealed class TestAuthManager : IAuthManager
    {
        /// <summary>
        /// Null until a test or a Save method sets it; the Clear methods reset it to null, which
        /// the handler treats as nobody logged in.
        /// </summary>
        public AuthData AuthData { get; set; }

        public Task<AuthData> GetAuthDataAsync() => Task.FromResult(AuthData);
        /// <summary>
        /// Always null and always TaskMember, whatever AuthData holds.
        /// </summary>
        public Task<User> GetLoggedUserAsync() => Task.FromResult<User>(null);
        public Task<UserType> GetLoggedUserTypeAsync() => Task.FromResult(UserType.TaskMember);
        public Task SaveLoggedUserAsync(User user, AuthData authData) { AuthData = authData; return Task.CompletedTask; }
        public Task SaveAuthDataAsync(AuthData authData) { AuthData = authData; return Task.CompletedTask; }
        public void ClearLoggedUser() => AuthData = default;
        public void ClearLoggedUserTokens() => AuthData = default;
    }

    /// <summary>
    /// Keeps only the exceptions passed to Log, so tests can count logged failures; info and raw
    /// messages are dropped.
    /// </summary>
    internal sealed class TestLogger : ILogger
    {
        public ConcurrentQueue<Exception> Errors { get; } = new ConcurrentQueue<Exception>();

        public void Log(Exception ex, string message = null, string member = null, string file = null, int line = 0) => Errors.Enqueue(ex);
        public void LogInfo(string message) { }
        public void RawLog(string message) { }
    }

    internal sealed class TestSslCertificateErrorHandler : ISslCertificateErrorHandler
    {
        /// <summary>
        /// RunContinuationsAsynchronously keeps a test awaiting Called from resuming inline on the
        /// thread that calls HandleAsync; TrySetResult lets HandleAsync run more than once without
        /// throwing.
        /// </summary>
        public TaskCompletionSource<bool> Called { get; } = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

        public Task HandleAsync()
        {
            Called.TrySetResult(true);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The request pipeline as the framework module registers it.
    /// </summary>
    internal sealed class ApiPipeline
    {
        /// <summary>
        /// The same instance is passed to both the Authenticator and the handlers as their
        /// settings.
        /// </summary>
        public TestAppAuthModel Settings { get; } = new TestAppAuthModel();
        public TestAuthManager AuthManager { get; } = new TestAuthManager();
        public TestLogger Logger { get; } = new TestLogger();
        public TestSslCertificateErrorHandler SslErrorHandler { get; } = new TestSslCertificateErrorHandler();
        /// <summary>
        /// Both handlers take this one factory, so settings a test puts on a client it returns
        /// apply to the requests they make.
        /// </summary>
        public IFlurlClientFactory ClientFactory { get; } = new PerBaseUrlFlurlClientFactory();
        public AsyncHelper AsyncHelper { get; }

        public ApiPipeline()
        {
            // Built here rather than in an initializer, because a property initializer cannot read
            // the Logger property.
            AsyncHelper = new AsyncHelper(Logger);
        }

        /// <summary>
        /// Each call builds a fresh handler and Authenticator over the shared Settings and
        /// AuthManager, so changes made to them before the call take effect.
        /// </summary>
        public RequestHandler CreateRequestHandler() =>
            new RequestHandler(ClientFactory, Logger, new Authenticator(Settings, AuthManager), AsyncHelper, SslErrorHandler, Settings);

        /// <summary>
        /// Takes no Authenticator, so the stream handler gets no auth data from this pipeline.
        /// </summary>
        public StreamRequestHandler CreateStreamRequestHandler() =>
            new StreamRequestHandler(ClientFactory, Logger, AsyncHelper, SslErrorHandler, Settings);
    }

    /// <summary>
    /// A small HTTP server on a free loopback port that answers from a callback and records requests.
    /// </summary>
    internal sealed class LoopbackServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<RecordedRequest, (int Status, string Body)> _respond;

        public LoopbackServer(Func<RecordedRequest, (int Status, string Body)> respond)
        {
            _respond = respond;
            // Binding to port 0 makes the OS pick a free port; the probe is stopped so that
            // HttpListener can take that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            _listener.Start();
            // The serve loop runs in the background for the server's lifetime; nothing awaits it.
            _ = Task.Run(ServeAsync);
        }

        public int Port { get; }
        public string BaseUrl => $"http://127.0.0.1:{Port}/";
        public ConcurrentQueue<RecordedRequest> Requests { get; } = new ConcurrentQueue<RecordedRequest>();

        private async Task ServeAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                // Once Dispose closes the listener, GetContextAsync throws and the loop ends
                // quietly.
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }

                using var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8);
                // Header names are looked up case-insensitively, so tests can ask for
                // "Authorization" in any case.
                var request = new RecordedRequest(context.Request.HttpMethod, context.Request.Url.PathAndQuery,
                    context.Request.Headers.AllKeys.ToDictionary(k => k, k => context.Request.Headers[k], StringComparer.OrdinalIgnoreCase),
                    await reader.ReadToEndAsync());
                // Recorded before the callback runs, so every received request counts, including
                // ones answered with errors.
                Requests.Enqueue(request);

                var (status, body) = _respond(request);
                // A null body from the callback is sent as an empty response.
                var bytes = Encoding.UTF8.GetBytes(body ?? string.Empty);
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Closing the listener refuses later connections to this port, which the throwing-call
        /// test in ServiceCallerTests depends on.
        /// </summary>
        public void Dispose() => _listener.Close();
    }

    internal sealed record RecordedRequest(string Method, string PathAndQuery, IReadOnlyDictionary<string, string> Headers, string Body);
}
