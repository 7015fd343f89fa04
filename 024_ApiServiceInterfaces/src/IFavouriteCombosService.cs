/*
 * Saves, lists and deletes a member's favourite combos; saving takes and returns a whole
 * MemberFavouriteComboModel, while deletion goes by the favourite combo's own id.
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
    /// Requests of <c>FavouriteCombosService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IFavouriteCombosService
    {
        PostRequestInfo<MemberFavouriteComboModel> GetSetFavouriteComboRequestInfo(MemberFavouriteComboModel model);

        /// <summary>
        /// Both filters are optional and default to null, so a bare call passes neither menu-flow
        /// ids nor a location.
        /// </summary>
        GetRequestInfo<IEnumerable<MemberFavouriteComboModel>> GetFavoriteCombosRequestInfo(IEnumerable<long> menuFlowIds = null, int? locationNo = null);

        DeleteRequestInfo<bool> GetDeleteFavouriteComboRequestInfo(long favouriteComboId);

        Task<ServiceResult<MemberFavouriteComboModel>> SetFavouriteComboAsync(MemberFavouriteComboModel model);

        /// <summary>
        /// The required token precedes the two optional filters, since optional parameters must
        /// come last.
        /// </summary>
        Task<ServiceResult<IEnumerable<MemberFavouriteComboModel>>> GetFavoriteCombosAsync(CancellationToken cancellationToken, IEnumerable<long> menuFlowIds = null, int? locationNo = null);

        Task<ServiceResult<bool>> DeleteFavouriteComboAsync(long favouriteComboId);
    }
}
