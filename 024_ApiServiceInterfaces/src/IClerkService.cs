using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>ClerkService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IClerkService
    {
        GetRequestInfo<ClerkModel> GetClerkRequestInfo(long id);

        GetRequestInfo<AuthData> GetCurrentUserRequestInfo();

        Task<ServiceResult<ClerkModel>> GetClerkAsync(long id, CancellationToken cancellationToken);

        Task<ServiceResult<AuthData>> GetCurrentUserAsync(CancellationToken cancellationToken);
    }
}
