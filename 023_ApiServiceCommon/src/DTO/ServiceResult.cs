using System;
using ApiService.Common.Enums;
using ApiService.Common.Extensions;

namespace ApiService.Common.DTO
{
    /// <summary>
    /// Immutable result of an API call. Constructors that leave out a value set it to null or
    /// default.
    /// </summary>
    public class ServiceResult<T>
    {
        public T Response { get; }
        public string RawResponse { get; }
        public HttpResponseStatusCode ResponseCode { get; }
        public string Message { get; }
        public Exception Exception { get; }

        /// <summary>
        /// True when no exception was caught and the code is a 2xx one, or NeverCalled for a value
        /// made without a server call.
        /// </summary>
        public bool IsSuccess => Exception == null && (ResponseCode.IsValidResponseCode() || ResponseCode == HttpResponseStatusCode.NeverCalled);
        
        public ServiceResult(T data, HttpResponseStatusCode responseCode, string message, Exception exception, string rawContent)
        {
            Response = data;
            ResponseCode = responseCode;
            Message = message;
            Exception = exception;
            RawResponse = rawContent;
        }

        public ServiceResult(T data, HttpResponseStatusCode responseCode, string message, Exception exception) :
            this(data, responseCode, message, exception, null)
        {
        }

        public ServiceResult(T data, HttpResponseStatusCode responseCode, string message, string rawContent) :
            this(data, responseCode, message, null, rawContent)
        {
        }

        public ServiceResult(T data, HttpResponseStatusCode responseCode) :
            this(data, responseCode, null, null, null)
        {
        }

        public ServiceResult(T data, HttpResponseStatusCode responseCode, string rawContent) :
            this(data, responseCode, null, null, rawContent)
        {
        }

        /// <summary>
        /// For failures: Response is default(T), so callers must check ResponseCode or Exception
        /// before reading it.
        /// </summary>
        public ServiceResult(HttpResponseStatusCode responseCode) :
            this(default, responseCode, null, null, null)
        {
        }

        public ServiceResult(HttpResponseStatusCode responseCode, Exception exception) :
            this(default, responseCode, null, exception)
        {
        }

        public ServiceResult(HttpResponseStatusCode responseCode, Exception exception, string rawContent) :
            this(default, responseCode, null, exception, rawContent)
        {
        }

        /// <summary>
        /// Uses NeverCalled, which marks a value that did not come from a server response.
        /// </summary>
        public ServiceResult(T data) : this(data, HttpResponseStatusCode.NeverCalled, null, null, null)
        {
        }

        /// <summary>
        /// Carries the status, message, exception and raw content over to another type; the
        /// response becomes default.
        /// </summary>
        public ServiceResult<TOut> Map<TOut>() =>
            new ServiceResult<TOut>(default, ResponseCode, Message, Exception, RawResponse);

        /// <summary>
        /// Same as Map, with the response converted by the selector.
        /// </summary>
        public ServiceResult<TOut> Map<TOut>(Func<T, TOut> selector) =>
            new ServiceResult<TOut>(selector(Response), ResponseCode, Message, Exception, RawResponse);
    }
}
