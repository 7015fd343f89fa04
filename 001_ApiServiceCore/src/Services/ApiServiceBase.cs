using ApiService.Core.Interfaces;
using Flurl;

namespace ApiService.Core.Services
{
    /// <summary>
    /// Base of the REST services: every URL they build starts at the relative "v3" path, which the
    /// request handler joins to the API base URL.
    /// </summary>
    public abstract class ApiServiceBase
    {
        protected readonly IRequestHandler _requestHandler;

        /// <summary>
        /// A new Url on every read, since Flurl's Append and Set methods change a Url in place.
        /// </summary>
        protected virtual Url BaseUrl => new Url("v3");

        protected ApiServiceBase(IRequestHandler requestHandler)
        {
            _requestHandler = requestHandler;
        }
    }
}
