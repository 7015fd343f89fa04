/*
 * Fetches data through a request handler, converts the payload into a model and publishes it on a
 * subject. Every run takes one path: get a semaphore keyed by the request hash, read the behavior
 * subject's current value as a cache unless a refresh is forced, ask ShouldCallApiAsync whether to
 * call the API, call it, convert the payload with ConvertPayloadToModelAsync and pass the model to
 * OnData. GET runs use the caller's token and forceRefresh flag. PUT, POST and DELETE runs always
 * force a refresh and use no token. The observable variants start a run without awaiting it and
 * return the subject, so results arrive through the subject.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Models;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Flow;
using NORRATEC.Extensions.Helpers;
using ApiService.Core.Services;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Extensions.Subjects;
using ApiService.Core.Interfaces;
using ApiService.Common.DTO;
using System.Threading.Tasks.Sources;
using ApiService.Common.Interfaces;

namespace ApiService.Core.Assignments
{
    public abstract class ServiceAssignment<TSubject, T, TData, TResponse, TArg> : BaseService
        where TSubject : NorratecSubject<T>
    {
        /// <summary>
        /// Receives converted data through OnData. When it is a behavior subject, its current value
        /// also serves as the cache at the start of a run.
        /// </summary>
        protected readonly TSubject _subject;
        /// <summary>
        /// Returned when an observable run cannot take the semaphore at once, and when an exception
        /// is caught during a run.
        /// </summary>
        protected readonly TData _defaultValue;
        /// <summary>
        /// Asked for a semaphore by request hash on every run; runs given the same semaphore
        /// execute one after another.
        /// </summary>
        private readonly IServiceAssignmentSemaphoreProvider _serviceAssignmentSemaphoreProvider;

        /// <summary>
        /// Turns a successful payload into the model; argument and forceRefresh are passed through
        /// unchanged from the run.
        /// </summary>
        protected abstract ValueTask<TData?> ConvertPayloadToModelAsync(TResponse payload, TArg? argument, CancellationToken cancellationToken, bool forceRefresh);
        protected abstract TData OnRetrievedFromCache(T result);
        protected abstract void OnData(TData data);

        protected ServiceAssignment(TSubject subject, TData defaultValue, IRequestHandler requestHandler, IServiceAssignmentSemaphoreProvider serviceAssignmentSemaphoreProvider)
            : base(Fundamentals.Logger, Fundamentals.InternetConnectionHelper, requestHandler)
        {
            _subject = subject;
            _defaultValue = defaultValue;
            _serviceAssignmentSemaphoreProvider = serviceAssignmentSemaphoreProvider;
        }

        protected virtual ValueTask<bool> ShouldCallApiAsync(TData? cachedData, TArg? argument, RequestInfoBase<TResponse> requestInfo,
            CancellationToken cancellationToken, bool forceRefresh)
        {
            // Example: with no cached data and no forced refresh the result is true. With cached
            // data and forceRefresh false it is false, so the cached value is returned. A
            // cancelled token always gives false.
            return new ValueTask<bool>(!cancellationToken.IsCancellationRequested && (forceRefresh || IsNullOrEmpty(cachedData)));
        }

        protected virtual bool IsNullOrEmpty(TData data)
        {
            return data.IsNullOrEmpty();
        }

        /// <summary>
        /// A failed result becomes Failure. On success the response is passed on with the
        /// null-forgiving operator, so a successful null response is not filtered here.
        /// </summary>
        protected virtual Result<TResponse, Error> TryGetResponse(ServiceResult<TResponse?> serviceResult)
        {
            if (!serviceResult.IsSuccess)
            {
                return Result<TResponse, Error>.Failure;
            }

            return serviceResult.Response!;
        }

        protected IObservable<T> RunWithObservable(GetRequestInfo<TResponse> requestInfo, CancellationToken cancellationToken, bool forceRefresh = false, TArg? argument = default)
        {
            return InternalRunWithObservable(requestInfo, () => SendRequestAsync(requestInfo, cancellationToken), cancellationToken, forceRefresh, argument);
        }

        protected IObservable<T> RunWithObservable(PutRequestInfo<TResponse> requestInfo, TArg? argument = default)
        {
            // Non-GET runs pass the default token, so they cannot be cancelled, and forceRefresh
            // true skips the cache read.
            return InternalRunWithObservable(requestInfo, () => SendRequestAsync(requestInfo), default, true, argument);
        }

        protected IObservable<T> RunWithObservable(PostRequestInfo<TResponse> requestInfo, TArg? argument = default)
        {
            return InternalRunWithObservable(requestInfo, () => SendRequestAsync(requestInfo), default, true, argument);
        }

        protected IObservable<T> RunWithObservable(DeleteRequestInfo<TResponse> requestInfo, TArg? argument = default)
        {
            return InternalRunWithObservable(requestInfo, () => SendRequestAsync(requestInfo), default, true, argument);
        }

        protected async Task<TData> RunAsync(GetRequestInfo<TResponse> requestInfo, CancellationToken cancellationToken, bool forceRefresh = false, TArg? argument = default)
        {
            return await InternalRunAsync(requestInfo, () => SendRequestAsync(requestInfo, cancellationToken), cancellationToken, forceRefresh, argument, false);
        }

        protected async Task<TData> RunAsync(PutRequestInfo<TResponse> requestInfo, TArg? argument = default)
        {
            return await InternalRunAsync(requestInfo, () => SendRequestAsync(requestInfo), default, true, argument, false);
        }

        protected async Task<TData> RunAsync(PostRequestInfo<TResponse> requestInfo, TArg? argument = default)
        {
            return await InternalRunAsync(requestInfo, () => SendRequestAsync(requestInfo), default, true, argument, false);
        }

        protected async Task<TData> RunAsync(DeleteRequestInfo<TResponse> requestInfo, TArg? argument = default)
        {
            return await InternalRunAsync(requestInfo, () => SendRequestAsync(requestInfo), default, true, argument, false);
        }

        private IObservable<T> InternalRunWithObservable(RequestInfoBase<TResponse> requestInfo, Func<Task<ServiceResult<TResponse?>>> apiCall, CancellationToken cancellationToken, bool forceRefresh, TArg? argument)
        {
#pragma warning disable 4014
            // The task is not awaited. The run goes on in the background, delivers data through
            // the subject, and its returned value is discarded.
            InternalRunAsync(requestInfo, apiCall, cancellationToken, forceRefresh, argument, true);
#pragma warning restore 4014

            return this._subject;
        }

        private async Task<TData> InternalRunAsync(RequestInfoBase<TResponse> requestInfo, Func<Task<ServiceResult<TResponse?>>> apiCall, CancellationToken cancellationToken, bool forceRefresh, TArg? argument, bool isObservableCall)
        {
            var semaphore = _serviceAssignmentSemaphoreProvider.GetSemaphore(requestInfo.Hash);
            var shouldExecute = true;

            // In case the call is for an observable, don't suspend the thread waiting for the semaphore to be available.
            // This is to be able to always emit something for the "old" subscriber, even if there's another api call pending.
            if (isObservableCall)
            {
                // A zero timeout makes this a non-blocking attempt. If the semaphore is held, the
                // run returns the default value without publishing anything. Because it returns
                // before the try block, Release is not called for a semaphore that was never
                // taken.
                shouldExecute = await semaphore.WaitAsync(TimeSpan.Zero, cancellationToken);
            }
            else
            {
                // Waits until the semaphore is free or the token is cancelled. A cancellation here
                // throws before the try block, so it is neither logged nor converted to the
                // default value.
                await semaphore.WaitAsync(cancellationToken);
            }

            if (!shouldExecute)
            {
                return _defaultValue;
            }

            try
            {
                TData? data = default;

                // The cache is read only for behavior subjects and only without a forced refresh.
                // Otherwise data stays default, and ShouldCallApiAsync treats it as empty.
                if (!forceRefresh && _subject is NorratecBehaviorSubject<T> behaviorSubject)
                {
                    data = OnRetrievedFromCache(behaviorSubject.Value);
                }

                if (!await ShouldCallApiAsync(data, argument, requestInfo, cancellationToken, forceRefresh))
                {
                    // Also taken when the token is cancelled; in that case data may still be
                    // default.
                    return data!;
                }

                var serviceResult = await apiCall();
                var result = TryGetResponse(serviceResult);

                // On a failed response nothing is published, and the cached value read above, if
                // any, is returned.
                if (result.IsSuccess)
                {
                    data = await ConvertPayloadToModelAsync(result.Data, argument, cancellationToken, forceRefresh);
                    OnData(data!);
                }

                return data!;
            }
            catch (Exception ex)
            {
                // Any exception inside the try block, including a cancellation raised during the
                // call, is logged and turned into the default value.
                _logger.Log(ex);
                return _defaultValue;
            }
            finally
            {
                // Runs only for runs that took the semaphore, so the next waiter with the same
                // request hash can proceed.
                semaphore.Release();
            }
        }
    }
}
