/*
 * Base class for the Firebase instance-id service; its OnTokenRefresh overload runs the handler's
 * re-registration for the given member id in the background, without awaiting it.
 */
using Firebase.Iid;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Android.Shared.Services
{
    public abstract class NorratecFirebaseInstanceService : FirebaseInstanceIdService
    {
        public void OnTokenRefresh(IPushNotificationsHandler pushNotificationsHandler, long? memberId)
        {
            Extensions.Fundamentals.AsyncHelper.FireTaskAndForget(() => pushNotificationsHandler.RegisterForPushNotificationsAsync(memberId), AsyncMode.ConfigureAwait);
        }
    }
}
