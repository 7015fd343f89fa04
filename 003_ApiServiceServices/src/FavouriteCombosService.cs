/*
 * Builds request descriptors for a member's favourite combos under favouriteOrders/combos and
 * executes them through the shared request handler. Saving posts the whole model as the body to
 * the bare base path. Listing filters by a collection of menu flow ids and an optional location.
 * Deleting names the combo in a query parameter rather than a path segment. The async methods only
 * wrap the matching Get...RequestInfo call in _requestHandler.ExecuteAsync, and only the list call
 * takes a cancellation token.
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
  public class FavouriteCombosService : ApiServiceBase, IFavouriteCombosService
  {
    private const string FavouriteOrders = "favouriteOrders";
    private const string Combos = "combos";

    protected override Url BaseUrl => base.BaseUrl.AppendPathSegments(FavouriteOrders, Combos);

    public FavouriteCombosService(Core.Interfaces.IRequestHandler requestHandler) : base(requestHandler)
    {
    }

    public PostRequestInfo<MemberFavouriteComboModel> GetSetFavouriteComboRequestInfo(MemberFavouriteComboModel model)
    {
      // The model goes as the POST body, and the URL carries no id or query.
      return new PostRequestInfo<MemberFavouriteComboModel>(BaseUrl, model);
    }

    public GetRequestInfo<IEnumerable<MemberFavouriteComboModel>> GetFavoriteCombosRequestInfo(
      IEnumerable<long> menuFlowIds = null, int? locationNo = null)
    {
      // The menu flow ids are added through the project's SetCollectionQueryParam extension.
      // locationNo is then chained onto the same Url. Both default to null when the caller omits
      // them.
      return new GetRequestInfo<IEnumerable<MemberFavouriteComboModel>>(BaseUrl.SetCollectionQueryParam("menuFlowIds", menuFlowIds)
        .SetQueryParam(nameof(locationNo), locationNo));
    }

    public DeleteRequestInfo<bool> GetDeleteFavouriteComboRequestInfo(long favouriteComboId)
    {
      // The id is sent as a query value, e.g. 7 gives DELETE
      // .../favouriteOrders/combos?favouriteComboId=7.
      return new DeleteRequestInfo<bool>(BaseUrl.SetQueryParam("favouriteComboId", favouriteComboId));
    }

    public async Task<ServiceResult<MemberFavouriteComboModel>> SetFavouriteComboAsync(MemberFavouriteComboModel model)
    {
      return await _requestHandler.ExecuteAsync<MemberFavouriteComboModel>(GetSetFavouriteComboRequestInfo(model));
    }

    public async Task<ServiceResult<IEnumerable<MemberFavouriteComboModel>>> GetFavoriteCombosAsync(
      CancellationToken cancellationToken, IEnumerable<long> menuFlowIds = null, int? locationNo = null)
    {
      return await _requestHandler.ExecuteAsync<IEnumerable<MemberFavouriteComboModel>>(
        GetFavoriteCombosRequestInfo(menuFlowIds, locationNo), cancellationToken);
    }

    public async Task<ServiceResult<bool>> DeleteFavouriteComboAsync(long favouriteComboId)
    {
      return await _requestHandler.ExecuteAsync<bool>(GetDeleteFavouriteComboRequestInfo(favouriteComboId));
    }
  }
}
