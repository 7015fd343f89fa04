using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.MenuFlow;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>MenuFlowService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IMenuFlowService
    {
        GetRequestInfo<MenuFlowDetailsModel> GetMenuFlowDetailsRequestInfo(int menuFlowId, int locationNo);

        Task<ServiceResult<MenuFlowDetailsModel>> GetMenuFlowDetailsAsync(int menuFlowId, int locationNo, CancellationToken cancellationToken);
    }
}
