/*
 * Builds request descriptors for a member's favourite items under favouriteOrders/items and
 * executes them through the shared request handler. It mirrors the combo service. Saving posts the
 * model to the bare base path. Listing filters by a collection of PLU numbers and an optional
 * location. Deleting passes the item id as a query parameter. Each async method wraps the matching
 * Get...RequestInfo result in _requestHandler.ExecuteAsync, and only the list call forwards a
 * cancellation token.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.FavoriteCombos;
using ApiService.Interfaces;
using Flurl;
using static ApiService.Core.Extensions.FlurlExtensions;

namespace ApiService.Services
{
  public class FavouriteItemService : ApiServiceBase, IFavouriteItemService
  {
    private const string FavouriteOrders = "favouriteOrders";
    private const string Items = "items";

    protected override Url BaseUrl => base.BaseUrl.AppendPathSegments(FavouriteOrders, Items);

    public FavouriteItemService(Core.Interfaces.IRequestHandler requestHandler) : base(requestHandler)
    {
    }

    public PostRequestInfo<MemberFavouriteItemModel> GetSetFavouriteItemRequestInfo(MemberFavouriteItemModel model)
    {
      // The whole model is the POST body, and no id appears in the URL.
      return new PostRequestInfo<MemberFavouriteItemModel>(BaseUrl, model);
    }

    public GetRequestInfo<IEnumerable<MemberFavouriteItemModel>> GetFavoriteItemsRequestInfo(
      IEnumerable<long> favouriteItemsPlu = null, int? locationNo = null)
    {
      // nameof makes the query keys favouriteItemsPlu and locationNo, so renaming either parameter
      // changes the wire name.
      return new GetRequestInfo<IEnumerable<MemberFavouriteItemModel>>(BaseUrl.SetCollectionQueryParam(nameof(favouriteItemsPlu), favouriteItemsPlu).SetQueryParam(nameof(locationNo), locationNo));
    }

    public DeleteRequestInfo<bool> GetDeleteFavouriteItemRequestInfo(long favouriteItemId)
    {
      // The id is a query value, e.g. 9 gives DELETE .../favouriteOrders/items?favouriteItemId=9.
      return new DeleteRequestInfo<bool>(BaseUrl.SetQueryParam("favouriteItemId", favouriteItemId));
    }

    public async Task<ServiceResult<MemberFavouriteItemModel>> SetFavouriteItemAsync(MemberFavouriteItemModel model)
    {
      return await _requestHandler.ExecuteAsync<MemberFavouriteItemModel>(GetSetFavouriteItemRequestInfo(model));
    }

    public async Task<ServiceResult<IEnumerable<MemberFavouriteItemModel>>> GetFavoriteItemsAsync(
      CancellationToken cancellationToken, IEnumerable<long> favouriteItemsPlu = null, int? locationNo = null)
    {
      return await _requestHandler.ExecuteAsync<IEnumerable<MemberFavouriteItemModel>>(
        GetFavoriteItemsRequestInfo(favouriteItemsPlu, locationNo), cancellationToken);
    }

    public async Task<ServiceResult<bool>> DeleteFavouriteItemAsync(long favouriteItemId)
    {
      return await _requestHandler.ExecuteAsync<bool>(GetDeleteFavouriteItemRequestInfo(favouriteItemId));
    }
  }
}
