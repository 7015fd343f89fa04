/*
 * Gives derived services a logger, a device helper and a request handler, plus thin
 * SendRequestAsync overloads that forward each request description to the handler's matching
 * ExecuteAsync. The overload is picked by the request-info type, so GET, POST, PUT and DELETE each
 * reach their own handler method.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Logging.Abstractions;

namespace ApiService.Core.Services
{
    /// <summary>
    /// Base of classes that send requests themselves; the requests go through the request handler.
    /// </summary>
    public abstract class BaseService
    {
        protected readonly ILogger _logger;
        protected readonly IDeviceHelper _internetConnectionHelper;
        protected readonly IRequestHandler _requestHandler;

        protected BaseService(ILogger logger, IDeviceHelper internetConnectionHelper, IRequestHandler requestHandler)
        {
            _logger = logger;
            _internetConnectionHelper = internetConnectionHelper;
            _requestHandler = requestHandler;
        }

        /// <summary>
        /// Only the GET overload takes and forwards a cancellation token; the POST, PUT and DELETE
        /// overloads call ExecuteAsync without one.
        /// </summary>
        protected Task<ServiceResult<T?>> SendRequestAsync<T>(GetRequestInfo<T> requestInfo, CancellationToken cancellationToken) =>
            _requestHandler.ExecuteAsync(requestInfo, cancellationToken);

        protected Task<ServiceResult<T?>> SendRequestAsync<T>(PostRequestInfo<T> requestInfo) =>
            _requestHandler.ExecuteAsync(requestInfo);

        protected Task<ServiceResult<T?>> SendRequestAsync<T>(PutRequestInfo<T> requestInfo) =>
            _requestHandler.ExecuteAsync(requestInfo);

        protected Task<ServiceResult<T?>> SendRequestAsync<T>(DeleteRequestInfo<T> requestInfo) =>
            _requestHandler.ExecuteAsync(requestInfo);
    }
}
