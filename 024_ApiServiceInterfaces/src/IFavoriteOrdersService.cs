/*
 * Reads, marks and unmarks a member's favourite online orders; each builder and its Async call
 * share a payload type.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteOrders;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>FavoriteOrdersService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IFavoriteOrdersService
    {
        /// <summary>
        /// locationNo is optional with a default of null, so omitting it and passing null give the
        /// same call.
        /// </summary>
        GetRequestInfo<IEnumerable<MemberFavouriteOrderModel>> GetFavoriteOrdersRequestInfo(int? locationNo = null);

        PostRequestInfo<MemberFavouriteOrderModel> GetSetFavouriteOnlineOrderRequestInfo(long onlineOrderId);

        DeleteRequestInfo<bool> GetDeleteFavouriteOnlineOrderRequestInfo(long onlineOrderId);

        /// <summary>
        /// The token sits before locationNo because C# requires optional parameters to come last.
        /// </summary>
        Task<ServiceResult<IEnumerable<MemberFavouriteOrderModel>>> GetFavoriteOrdersAsync(CancellationToken cancellationToken, int? locationNo = null);

        Task<ServiceResult<MemberFavouriteOrderModel>> SetFavouriteOnlineOrderAsync(long onlineOrderId);

        /// <summary>
        /// Deletion answers a bool and takes no cancellation token.
        /// </summary>
        Task<ServiceResult<bool>> DeleteFavouriteOnlineOrderAsync(long onlineOrderId);
    }
}
