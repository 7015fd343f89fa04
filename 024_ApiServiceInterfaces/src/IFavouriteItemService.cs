/*
 * Saves, lists and deletes a member's favourite items, in the same shape as the combos contract
 * but with MemberFavouriteItemModel and PLU filters; its model types come from the FavoriteCombos
 * DTO namespace.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.FavoriteCombos;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>FavouriteItemService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IFavouriteItemService
    {
        PostRequestInfo<MemberFavouriteItemModel> GetSetFavouriteItemRequestInfo(MemberFavouriteItemModel model);

        /// <summary>
        /// favouriteItemsPlu and locationNo both default to null, and the PLU filter is a sequence
        /// of long values.
        /// </summary>
        GetRequestInfo<IEnumerable<MemberFavouriteItemModel>> GetFavoriteItemsRequestInfo(IEnumerable<long> favouriteItemsPlu = null, int? locationNo = null);

        DeleteRequestInfo<bool> GetDeleteFavouriteItemRequestInfo(long favouriteItemId);

        Task<ServiceResult<MemberFavouriteItemModel>> SetFavouriteItemAsync(MemberFavouriteItemModel model);

        Task<ServiceResult<IEnumerable<MemberFavouriteItemModel>>> GetFavoriteItemsAsync(CancellationToken cancellationToken, IEnumerable<long> favouriteItemsPlu = null, int? locationNo = null);

        /// <summary>
        /// Deletion goes by the favourite item id, answers a bool and cannot be cancelled through
        /// this contract.
        /// </summary>
        Task<ServiceResult<bool>> DeleteFavouriteItemAsync(long favouriteItemId);
    }
}
