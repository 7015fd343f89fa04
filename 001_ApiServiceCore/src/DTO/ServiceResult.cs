using System;
using ApiService.Core.Enums;

namespace ApiService.Core.DTO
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
        
        public ServiceResult(T response, HttpResponseStatusCode responseCode, string message, Exception exception, string rawResponse)
        {
            Response = response;
            ResponseCode = responseCode;
            Message = message;
            Exception = exception;
            RawResponse = rawResponse;
        }

        public ServiceResult(T response, HttpResponseStatusCode responseCode, string message, Exception exception) :
            this(response, responseCode, message, exception, null)
        {
        }

        public ServiceResult(T response, HttpResponseStatusCode responseCode, string message, string rawResponse) :
            this(response, responseCode, message, null, rawResponse)
        {
        }

        public ServiceResult(T response, HttpResponseStatusCode responseCode) :
            this(response, responseCode, null, null, null)
        {
        }

        public ServiceResult(T response, HttpResponseStatusCode responseCode, string rawResponse) :
            this(response, responseCode, null, null, rawResponse)
        {
        }

        /// <summary>
        /// For failures: Response is default(T), so callers must check ResponseCode or Exception
        /// before reading it.
        /// </summary>
        public ServiceResult(HttpResponseStatusCode responseCode, Exception exception) :
            this(default, responseCode, null, exception)
        {
        }

        public ServiceResult(HttpResponseStatusCode responseCode, Exception exception, string rawResponse) :
            this(default, responseCode, null, exception, rawResponse)
        {
        }

        /// <summary>
        /// Uses NeverCalled, which marks a value that did not come from a server response.
        /// </summary>
        public ServiceResult(T response) : this(response, HttpResponseStatusCode.NeverCalled, null, null, null)
        {
        }
    }
}
