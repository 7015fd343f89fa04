/*
 * Drives the service-assignment base classes through a real RequestHandler against HttpTest
 * responses. Small subclasses fix the request, the conversion and the subject. The tests cover
 * caching in the subject until a forced refresh, a semaphore per request hash, failures that push
 * nothing, conversion errors that fall back to the default value, and batches of at most 100 ids.
 * The constructor creates Fundamentals with a test logger first, because the assignments take
 * their logger from there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Interfaces;
using ApiService.Common.Services;
using ApiService.Core.Assignments;
using ApiService.Core.Handlers;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using Flurl;
using Flurl.Http.Testing;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Tests.Foundation;
using Xunit;

namespace NORRATEC.Tests.ApiServiceCore
{
    /// <summary>
    /// The assignments take their logger from Fundamentals, which these tests fill.
    /// </summary>
    [Collection(ProcessWideStateCollection.Name)]
    public class ServiceAssignmentTests
    {
        public class NameSubject : NorratecBehaviorSubject<string>
        {
        }

        /// <summary>
        /// Uses "none" as its default value and an int id as its argument; the conversion turns
        /// payload "latte" for id 7 into "7:LATTE".
        /// </summary>
        private sealed class ProductNameAssignment : TransparentServiceAssignment<NameSubject, string, int>
        {
            public ProductNameAssignment(NameSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider provider)
                : base(subject, "none", requestHandler, provider)
            {
            }

            /// <summary>
            /// The hash of this request is what keys the semaphore; the semaphore test takes the
            /// semaphore for Info(7).Hash directly.
            /// </summary>
            public static GetRequestInfo<string> Info(int id) => new GetRequestInfo<string>(new Url("v3").AppendPathSegments("products", id, "name"));

            public Task<string> GetAsync(int id, bool forceRefresh = false) => RunAsync(Info(id), CancellationToken.None, forceRefresh, id);

            public IObservable<string> Observe(int id) => RunWithObservable(Info(id), CancellationToken.None, false, id);

            protected override ValueTask<string> ConvertPayloadToModelAsync(string payload, int id, CancellationToken cancellationToken, bool forceRefresh) =>
                new ValueTask<string>($"{id}:{payload.ToUpperInvariant()}");
        }

        private sealed class PolicyAssignment : ArgumentlessTransparentServiceAssignment<NameSubject, string>
        {
            public PolicyAssignment(NameSubject subject, IRequestHandler requestHandler)
                : base(subject, "none", requestHandler, new ServiceAssignmentSemaphoreProvider())
            {
            }

            public Task<string> GetAsync() => RunAsync(new GetRequestInfo<string>("v3/policy"), CancellationToken.None);
        }

        /// <summary>
        /// Its conversion always throws, so every request through it ends in the error path; cached
        /// results pass through unchanged, and converted data is pushed to the subject.
        /// </summary>
        private sealed class BrokenAssignment : ArgumentlessServiceAssignment<NameSubject, string, string, string>
        {
            public BrokenAssignment(NameSubject subject, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider provider)
                : base(subject, "none", requestHandler, provider)
            {
            }

            public Task<string> GetAsync() => RunAsync(new PostRequestInfo<string>("v3/broken"));

            protected override ValueTask<string> ConvertPayloadToModelAsync(string payload, object argument, CancellationToken cancellationToken, bool forceRefresh) =>
                throw new FormatException(payload);

            protected override string OnRetrievedFromCache(string result) => result;

            protected override void OnData(string data) => _subject.OnNext(data);
        }

        /// <summary>
        /// Starts from an empty default; the lambda builds one GET per batch with that batch's ids
        /// as repeated "ids" query values.
        /// </summary>
        private sealed class KnownIdsAssignment : BatchedServiceAssignment<NorratecSubject<int>, int, List<int>, int>
        {
            public KnownIdsAssignment(NorratecSubject<int> subject, IRequestHandler requestHandler)
                : base(subject, Array.Empty<int>(), requestHandler, new ServiceAssignmentSemaphoreProvider())
            {
            }

            public Task<IReadOnlyCollection<int>> GetAsync(IEnumerable<int> ids) =>
                RunBatchedAsync(CancellationToken.None, batch => new GetRequestInfo<List<int>>(new Url("v3/products/known").SetQueryParam("ids", batch)), ids);

            protected override ValueTask<IReadOnlyCollection<int>> ConvertPayloadToModelAsync(List<int> payload, IEnumerable<int> argument, CancellationToken cancellationToken, bool forceRefresh) =>
                new ValueTask<IReadOnlyCollection<int>>(payload);
        }

        private readonly RequestHandler _requestHandler;

        public ServiceAssignmentTests()
        {
            var logger = new TestLogger();
            // The instance is discarded; it is created only for what its constructor sets up for
            // the assignments.
            _ = new Fundamentals(logger, new AsyncHelper(logger), new DeviceHelper());
            _requestHandler = new ApiPipeline().CreateRequestHandler();
        }

        [Fact]
        public async Task RunAsync_converts_the_payload_pushes_it_and_serves_it_from_the_subject_until_refreshed()
        {
            var subject = new NameSubject();
            var assignment = new ProductNameAssignment(subject, _requestHandler, new ServiceAssignmentSemaphoreProvider());
            using var http = new HttpTest();
            // HttpTest hands out the queued answers in call order, one per request.
            http.RespondWithJson("latte").RespondWithJson("mocha").RespondWithJson("flat white");

            // First call fetches "latte" and pushes "7:LATTE". The second call is answered from
            // the subject with no request. forceRefresh fetches "mocha". A new assignment with its
            // own subject observes id 8 and gets "flat white". That makes three calls in total.
            Assert.Equal("7:LATTE", await assignment.GetAsync(7));
            Assert.Equal("7:LATTE", subject.Value);
            Assert.Equal("7:LATTE", await assignment.GetAsync(7));
            Assert.Single(http.CallLog);
            Assert.Equal("7:MOCHA", await assignment.GetAsync(7, forceRefresh: true));
            // Where skips the null that the new behaviour subject holds before its first value.
            Assert.Equal("8:FLAT WHITE", await new ProductNameAssignment(new NameSubject(), _requestHandler, new ServiceAssignmentSemaphoreProvider())
                .Observe(8).Where(x => x != null).FirstAsync().Timeout(TimeSpan.FromSeconds(5)));
            Assert.Equal(3, http.CallLog.Count);
        }

        [Fact]
        public async Task Requests_with_the_same_hash_run_one_at_a_time_and_an_observable_call_skips_a_busy_one()
        {
            var provider = new ServiceAssignmentSemaphoreProvider();
            var assignment = new ProductNameAssignment(new NameSubject(), _requestHandler, provider);
            // Holding the semaphore for id 7's hash makes every id-7 request look busy.
            var busy = provider.GetSemaphore(ProductNameAssignment.Info(7).Hash);
            using var http = new HttpTest();
            http.RespondWithJson("other").RespondWithJson("latte");
            await busy.WaitAsync();

            // The observable call sees the busy semaphore and sends nothing. The forced
            // GetAsync(7) waits. GetAsync(8) has another hash, so it runs at once and takes the
            // first answer, "other".
            assignment.Observe(7);
            var waiting = assignment.GetAsync(7, forceRefresh: true);
            Assert.Equal("8:OTHER", await assignment.GetAsync(8));
            Assert.False(waiting.IsCompleted);
            Assert.Single(http.CallLog);

            busy.Release();
            // After Release the waiting call gets the semaphore and takes the second answer,
            // "latte".
            Assert.Equal("7:LATTE", await waiting);
            Assert.Equal(2, http.CallLog.Count);
        }

        [Fact]
        public async Task A_failed_request_pushes_nothing()
        {
            var subject = new NameSubject();
            using var http = new HttpTest();
            http.RespondWithJson("server error", 500);

            // The 500 answer gives a null result and leaves the subject's value null.
            Assert.Null(await new PolicyAssignment(subject, _requestHandler).GetAsync());
            Assert.Null(subject.Value);
        }

        [Fact]
        public async Task An_error_while_converting_is_swallowed_answers_the_default_value_and_frees_the_request()
        {
            var provider = new ServiceAssignmentSemaphoreProvider();
            var assignment = new BrokenAssignment(new NameSubject(), _requestHandler, provider);
            using var http = new HttpTest();
            http.RespondWithJson("bad").RespondWithJson("worse");

            // Each call sends a request, the conversion throws, and "none" is returned. The second
            // call still sends, so nothing was cached and the semaphore was released.
            Assert.Equal("none", await assignment.GetAsync());
            Assert.Equal("none", await assignment.GetAsync());
            Assert.Equal(2, http.CallLog.Count);
        }

        [Fact]
        public async Task Batched_requests_send_at_most_100_ids_each_and_merge_and_push_every_item()
        {
            var subject = new NorratecSubject<int>();
            var pushed = new List<int>();
            // Locked because batches may push from several threads at once.
            using var subscription = subject.Subscribe(x => { lock (pushed) pushed.Add(x); });
            using var http = new HttpTest();
            http.RespondWithJson(new[] { 1, 2 }).RespondWithJson(new[] { 3 }).RespondWithJson(new int[0]);

            // 250 ids split into batches of 100, 100 and 50. The batches may run in any order, so
            // each one may take any of the queued answers; the results are merged and every item
            // is pushed.
            var known = await new KnownIdsAssignment(subject, _requestHandler).GetAsync(Enumerable.Range(1, 250));

            Assert.Equal(new[] { 1, 2, 3 }, known.OrderBy(x => x));
            Assert.Equal(new[] { 1, 2, 3 }, pushed.OrderBy(x => x));
            // The counts are sorted because the order of the calls is not fixed.
            Assert.Equal(new[] { 50, 100, 100 }, http.CallLog.Select(c => c.Request.Url.QueryParams.GetAll("ids").Count()).OrderBy(x => x));
        }
    }
}
