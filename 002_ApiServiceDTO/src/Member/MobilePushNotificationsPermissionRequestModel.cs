/*
 * Request body saying whether the member allows mobile push notifications.
 */
namespace ApiService.DTO.Member
{
    public class MobilePushNotificationsPermissionRequestModel
    {
        public bool IsAllowed { get; set; }
    }
}
