using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.LoyaltyProductProgram;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>LoyaltyProductProgramService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface ILoyaltyProductProgramService
    {
        GetRequestInfo<LoyaltyProductProgramModel> GetLoyaltyProductProgramByIdRequestInfo(long programId);

        Task<ServiceResult<LoyaltyProductProgramModel>> GetLoyaltyProductProgramByIdAsync(long programId, CancellationToken cancellationToken);
    }
}
