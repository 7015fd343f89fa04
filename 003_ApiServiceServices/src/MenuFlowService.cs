/*
 * Builds and runs the request for a menu flow's details at one location. BaseUrl is overridden to
 * append menuFlows, so the builder only adds the flow id, a details segment and the location
 * number. The async method then hands that request to the shared handler with the caller's
 * cancellation token.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.MenuFlow;
using ApiService.Interfaces;
using Flurl;
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class MenuFlowService : ApiServiceBase, IMenuFlowService
    {
        private const string MenuFlows = "menuFlows";

        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(MenuFlows, false);

        public MenuFlowService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        public GetRequestInfo<MenuFlowDetailsModel> GetMenuFlowDetailsRequestInfo(int menuFlowId, int locationNo)
        {
            // For example, flow 7 at location 12 gives menuFlows/7/details/12 under the inherited
            // base URL.
            var query = BaseUrl.AppendPathSegments(menuFlowId, "details", locationNo);
            return new GetRequestInfo<MenuFlowDetailsModel>(query);
        }

        public async Task<ServiceResult<MenuFlowDetailsModel>> GetMenuFlowDetailsAsync(int menuFlowId, int locationNo, CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(
                GetMenuFlowDetailsRequestInfo(menuFlowId, locationNo), cancellationToken);
        }
    }
}
