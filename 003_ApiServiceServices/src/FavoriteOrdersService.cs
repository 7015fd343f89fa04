/*
 * Builds request descriptors for a member's favourite online orders and sends them through the
 * shared request handler. Each operation is a pair: a Get...RequestInfo method that builds the URL
 * under BaseUrl, and an async method that passes that descriptor to _requestHandler.ExecuteAsync
 * and returns its ServiceResult. Setting and deleting a favourite use the same onlineOrder/{id}
 * path and differ only in the HTTP verb. Only the list query accepts a cancellation token.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.FavoriteOrders;
using ApiService.Interfaces;
using Flurl;

namespace ApiService.Services
{
  public class FavoriteOrdersService : ApiServiceBase, IFavoriteOrdersService
  {
    private const string FavouriteOrders = "favouriteOrders";
    private const string Orders = "orders";

    private const string OnlineOrder = "onlineOrder";

    /// <summary>
    /// Every request below starts from the inherited base URL with favouriteOrders/orders appended.
    /// The getter rebuilds this on each access.
    /// </summary>
    protected override Url BaseUrl => base.BaseUrl.AppendPathSegments(FavouriteOrders, Orders);

    public FavoriteOrdersService(Core.Interfaces.IRequestHandler requestHandler) : base(requestHandler)
    {
    }

    public GetRequestInfo<IEnumerable<MemberFavouriteOrderModel>> GetFavoriteOrdersRequestInfo(int? locationNo = null)
    {
      return new GetRequestInfo<IEnumerable<MemberFavouriteOrderModel>>(BaseUrl.SetQueryParam(nameof(locationNo), locationNo));
    }

    public PostRequestInfo<MemberFavouriteOrderModel> GetSetFavouriteOnlineOrderRequestInfo(long onlineOrderId)
    {
      // The POST carries no body; the order id travels in the path, e.g. id 42 gives
      // .../favouriteOrders/orders/onlineOrder/42.
      return new PostRequestInfo<MemberFavouriteOrderModel>(BaseUrl.AppendPathSegments(OnlineOrder, onlineOrderId));
    }

    public DeleteRequestInfo<bool> GetDeleteFavouriteOnlineOrderRequestInfo(long onlineOrderId)
    {
      // The path is identical to the set request above, so only the DELETE verb tells the two
      // apart.
      return new DeleteRequestInfo<bool>(BaseUrl.AppendPathSegments(OnlineOrder, onlineOrderId));
    }

    public async Task<ServiceResult<IEnumerable<MemberFavouriteOrderModel>>> GetFavoriteOrdersAsync(
      CancellationToken cancellationToken, int? locationNo = null)
    {
      return await _requestHandler.ExecuteAsync<IEnumerable<MemberFavouriteOrderModel>>(
        GetFavoriteOrdersRequestInfo(locationNo), cancellationToken);
    }

    public async Task<ServiceResult<MemberFavouriteOrderModel>> SetFavouriteOnlineOrderAsync(long onlineOrderId)
    {
      // No cancellation token is passed here, unlike GetFavoriteOrdersAsync.
      return await _requestHandler.ExecuteAsync<MemberFavouriteOrderModel>(
        GetSetFavouriteOnlineOrderRequestInfo(onlineOrderId));
    }

    public async Task<ServiceResult<bool>> DeleteFavouriteOnlineOrderAsync(long onlineOrderId)
    {
      return await _requestHandler.ExecuteAsync<bool>(GetDeleteFavouriteOnlineOrderRequestInfo(onlineOrderId));
    }
  }
}
