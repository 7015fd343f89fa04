/*
 * Builds and runs requests for online menus under an OnlineMenu path segment added to the
 * inherited base URL. Two request-info builders turn location, date, pricing and order-type
 * arguments into a Flurl URL wrapped in a GetRequestInfo. The matching async methods pass that
 * object and the caller's cancellation token to the shared request handler and return its
 * ServiceResult. The single-menu form sends the location as a query parameter, while the list form
 * puts it in the path.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.OnlineMenu;
using ApiService.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Extensions;

namespace ApiService.Services
{
    public class OnlineMenuService : ApiServiceBase, IOnlineMenuService
    {

        private const string OnlineMenu = "OnlineMenu";
        private const string MenuDateParam = "menuDate";
        private const string IncludePricesParam = "includePrices";
        private const string UseMemberPricingParam = "useMemberPricing";
        private const string OrderTypeIdParam = "orderTypeId";
        
        /// <summary>
        /// Overriding BaseUrl makes every URL built in this class start with the OnlineMenu
        /// segment, so the builders below only add what follows it.
        /// </summary>
        protected override Flurl.Url BaseUrl => base.BaseUrl.AppendPathSegment(OnlineMenu);
        public OnlineMenuService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        public GetRequestInfo<OnlineMenuResponseModel> GetOnlineMenuRequestInfo(int? locationNo, DateTime? menuDate, bool includePrices = true,
            bool useMemberPricing = false, int? orderTypeId = null)
        {
            // nameof(locationNo) makes the query key follow the parameter name, so renaming the
            // parameter changes the key sent on the wire. Flurl leaves out a null locationNo,
            // menuDate or orderTypeId by default, while both bools are always sent.
            return new GetRequestInfo<OnlineMenuResponseModel>(BaseUrl
                .SetQueryParam(nameof(locationNo), locationNo)
                .SetQueryParam(MenuDateParam, menuDate?.ToUrlParameter())
                .SetQueryParam(IncludePricesParam, includePrices)
                .SetQueryParam(UseMemberPricingParam, useMemberPricing)
                .SetQueryParam(OrderTypeIdParam, orderTypeId));
        }

        public GetRequestInfo<IEnumerable<OnlineMenuResponseModel>> GetOnlineMenusRequestInfo(int? locationNo, DateTime? menuDate, bool includePrices = true,
            bool useMemberPricing = false, int? orderTypeId = null)
        {
            // Here the location goes into the path instead of the query. A locationNo of 12 gives
            // OnlineMenu/locations/12, and a null locationNo gives OnlineMenu/locations.
            return new GetRequestInfo<IEnumerable<OnlineMenuResponseModel>>(BaseUrl
                .AppendPathSegment(locationNo.HasValue ? $"locations/{locationNo}" : "locations")
                .SetQueryParam(MenuDateParam, menuDate?.ToUrlParameter())
                .SetQueryParam(IncludePricesParam, includePrices)
                .SetQueryParam(UseMemberPricingParam, useMemberPricing)
                .SetQueryParam(OrderTypeIdParam, orderTypeId));
        }
        
        public async Task<ServiceResult<OnlineMenuResponseModel>> GetOnlineMenuAsync(int? locationNo, DateTime? menuDate, CancellationToken cancellationToken,
            bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null)
        {
            return await _requestHandler.ExecuteAsync<OnlineMenuResponseModel>(GetOnlineMenuRequestInfo(locationNo, menuDate, includePrices, 
                useMemberPricing, orderTypeId), cancellationToken);
        }

        public async Task<ServiceResult<IEnumerable<OnlineMenuResponseModel>>> GetOnlineMenusAsync(int? locationNo, DateTime? menuDate, CancellationToken cancellationToken,
            bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null)
        {
            return await _requestHandler.ExecuteAsync<IEnumerable<OnlineMenuResponseModel>>(GetOnlineMenusRequestInfo(locationNo, menuDate, includePrices, 
                useMemberPricing, orderTypeId), cancellationToken);
        }
    }
}
