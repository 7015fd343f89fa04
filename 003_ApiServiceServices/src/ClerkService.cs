/*
 * Fetches a clerk by id and the currently authenticated clerk, each by building a typed GET
 * descriptor and passing it with the caller's cancellation token to the shared request handler.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Services;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using ApiService.Interfaces;
using Flurl;
using ApiService.Core.Models;

namespace ApiService.Services
{
    public class ClerkService : ApiServiceBase, IClerkService
    {
        public ClerkService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        /// <summary>
        /// An id of 7 yields BaseUrl/clerks/7.
        /// </summary>
        public GetRequestInfo<ClerkModel> GetClerkRequestInfo(long id)
        {
            var url = BaseUrl.AppendPathSegments("clerks", id);
            return new GetRequestInfo<ClerkModel>(url);
        }

        /// <summary>
        /// BaseUrl is not overridden here, so the auth prefix is spelled out:
        /// BaseUrl/auth/clerk/currentUser.
        /// </summary>
        public GetRequestInfo<AuthData> GetCurrentUserRequestInfo()
        {
            var url = BaseUrl.AppendPathSegments("auth", "clerk", "currentUser");
            return new GetRequestInfo<AuthData>(url);
        }

        public async Task<ServiceResult<ClerkModel>> GetClerkAsync(long id, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetClerkRequestInfo(id), cancellationToken);
        }

        public async Task<ServiceResult<AuthData>> GetCurrentUserAsync(CancellationToken cancellationToken)
        {
            // No identifier is sent; the URL alone selects the current user.
            return await _requestHandler.ExecuteAsync(GetCurrentUserRequestInfo(), cancellationToken);
        }
    }
}
