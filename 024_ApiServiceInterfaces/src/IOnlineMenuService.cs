/*
 * Online-menu calls for one menu or for a list of menus, and all of them take the same filter
 * arguments. The location and the menu date are nullable. By default prices are included, member
 * pricing is off and no order type is given.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.OnlineMenu;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>OnlineMenuService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IOnlineMenuService
    {
        GetRequestInfo<OnlineMenuResponseModel> GetOnlineMenuRequestInfo(int? locationNo, DateTime? menuDate, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null);

        GetRequestInfo<IEnumerable<OnlineMenuResponseModel>> GetOnlineMenusRequestInfo(int? locationNo, DateTime? menuDate, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null);

        /// <summary>
        /// The CancellationToken comes before the optional flags because C# requires optional
        /// parameters to come last, so callers who pass arguments by position give it third.
        /// </summary>
        Task<ServiceResult<OnlineMenuResponseModel>> GetOnlineMenuAsync(int? locationNo, DateTime? menuDate, CancellationToken cancellationToken, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null);

        Task<ServiceResult<IEnumerable<OnlineMenuResponseModel>>> GetOnlineMenusAsync(int? locationNo, DateTime? menuDate, CancellationToken cancellationToken, bool includePrices = true, bool useMemberPricing = false, int? orderTypeId = null);
    }
}
