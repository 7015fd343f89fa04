/*
 * Adapts the service assignment to collections of items. Ids are split with BatchBy, each batch
 * runs as its own forced-refresh GET, and the per-batch lists are merged into one read-only list.
 * A cached single value is wrapped as a one-item list. Fetched data is pushed to the subject item
 * by item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Collections;
using NORRATEC.Extensions.Subjects;
using ApiService.Common.Interfaces;

namespace ApiService.Core.Assignments
{
    public abstract class BatchedServiceAssignment<TSubject, T, TResponse, TArg>
        : ServiceAssignment<TSubject, T, IReadOnlyCollection<T>, TResponse, IEnumerable<TArg>>
        where TSubject : NorratecSubject<T>
    {
        protected BatchedServiceAssignment(TSubject subject, IReadOnlyCollection<T> defaultValue, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider)
            : base(subject, defaultValue, requestHandler, serviceAssignmentSemaphoreProvider)
        {
        }

        protected override IReadOnlyCollection<T> OnRetrievedFromCache(T result)
        {
            // Wraps the subject's current value in a one-element list so that cached and fetched
            // data have the same collection shape.
            return result.Yield().ToReadOnlyList();
        }

        protected override void OnData(IReadOnlyCollection<T> data)
        {
            foreach (var item in data)
            {
                // Each item becomes a separate emission, so subscribers see items one at a time
                // and never the whole list.
                _subject.OnNext(item);
            }
        }

        protected async Task<IReadOnlyCollection<T>?> RunBatchedAsync(CancellationToken cancellationToken, Func<IEnumerable<TArg>, GetRequestInfo<TResponse>> getRequestInfo, IEnumerable<TArg> ids, int batchSize = 100)
        {
            // All batches start at once and run with forceRefresh true, so the cache check never
            // stops a batch from calling the API.
            var results = await Task.WhenAll(ids.BatchBy(batchSize).Select(batch => RunAsync(getRequestInfo(batch), cancellationToken, true)));

            // Null batch results are dropped before flattening. A batch that fell back to the
            // default value still contributes that value's items.
            var response = results?.Where(x => x != null).SelectMany(x => x).ToReadOnlyList();

            return response ?? _defaultValue;
        }
    }
}
