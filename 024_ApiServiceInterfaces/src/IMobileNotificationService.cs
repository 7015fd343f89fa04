/*
 * Clears a member's push notification tracking and sets push permission for the member or for a
 * clerk; no call takes a CancellationToken.
 */
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Member;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>MobileNotificationService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface IMobileNotificationService
    {
        DeleteRequestInfo<bool> GetClearPushNotificationTrackingRequestInfo(long memberId);

        /// <summary>
        /// Takes only the permission flag, while the clerk form below also needs the clerk id.
        /// </summary>
        PutRequestInfo<bool> GetUpdateMemberPushNotificationPermissionRequestInfo(bool isAllowed);

        PutRequestInfo<bool> GetUpdateClerkPushNotificationPermissionRequestInfo(long clerkId, bool isAllowed);

        Task<ServiceResult<bool>> ClearPushNotificationTrackingAsync(long memberId);

        Task<ServiceResult<bool>> UpdateMemberPushNotificationPermissionAsync(bool isAllowed);

        Task<ServiceResult<bool>> UpdateClerkPushNotificationPermissionAsync(long clerkId, bool isAllowed);
    }
}
