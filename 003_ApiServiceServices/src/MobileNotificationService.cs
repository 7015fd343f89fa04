/*
 * Builds and sends requests that clear push notification tracking for a member, and that set
 * whether push notifications are allowed for either a member or a clerk. Each builder composes a
 * path on the inherited BaseUrl and wraps it in a typed request info. The async methods run those
 * through the request handler without a cancellation token. Both permission updates send the same
 * MobilePushNotificationsPermissionRequestModel body and differ only in their path.
 */
using ApiService.Common.DTO;
using ApiService.Core.Extensions;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using System.Threading.Tasks;

namespace ApiService.Services
{
    public class MobileNotificationService : ApiServiceBase, IMobileNotificationService
    {
        private const string UpdateMobilePushNotificationsPermission = "updateMobilePushNotificationsPermission";

        public MobileNotificationService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        public DeleteRequestInfo<bool> GetClearPushNotificationTrackingRequestInfo(long memberId)
        {
            // memberId appears twice, as the last path segment and as a memberId query parameter.
            // For example, 5 gives mobileNotifications/push/tracking/5?memberId=5.
            var query = BaseUrl.AppendPathSegments("mobileNotifications", "push", "tracking", memberId)
                .SetQueryParam("memberId", memberId);

            return new DeleteRequestInfo<bool>(
                query);
        }

        public PutRequestInfo<bool> GetUpdateMemberPushNotificationPermissionRequestInfo(bool isAllowed)
        {
            // The member variant carries no id and targets
            // members/my/updateMobilePushNotificationsPermission, while the clerk variant below
            // names the clerk in its path.
            var query = BaseUrl.AppendPathSegments("members", "my", UpdateMobilePushNotificationsPermission);
            return new PutRequestInfo<bool>(query, new MobilePushNotificationsPermissionRequestModel
            {
                IsAllowed = isAllowed
            });
        }

        public PutRequestInfo<bool> GetUpdateClerkPushNotificationPermissionRequestInfo(long clerkId,
            bool isAllowed)
        {
            var query = BaseUrl.AppendPathSegments("clerks", clerkId, UpdateMobilePushNotificationsPermission);
            return new PutRequestInfo<bool>(query, new MobilePushNotificationsPermissionRequestModel
            {
                IsAllowed = isAllowed
            });
        }

        public async Task<ServiceResult<bool>> ClearPushNotificationTrackingAsync(long memberId)
        {
            return await _requestHandler.ExecuteAsync(GetClearPushNotificationTrackingRequestInfo(memberId));
        }

        public async Task<ServiceResult<bool>> UpdateMemberPushNotificationPermissionAsync(bool isAllowed)
        {
            return await _requestHandler.ExecuteAsync(
                GetUpdateMemberPushNotificationPermissionRequestInfo(isAllowed));
        }

        public async Task<ServiceResult<bool>> UpdateClerkPushNotificationPermissionAsync(long clerkId, bool isAllowed)
        {
            return await _requestHandler.ExecuteAsync(
                GetUpdateClerkPushNotificationPermissionRequestInfo(clerkId, isAllowed));
        }
    }
}
