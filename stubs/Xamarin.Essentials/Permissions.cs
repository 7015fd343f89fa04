// Stand-in for Xamarin.Essentials.Permissions: the device's permission state. Every permission
// starts Unknown (never asked). A request shows the system prompt, whose answer is what the host
// or a test set with SetRequestAnswer, Denied by default since no user is here; once the user has
// denied a prompt, the app should show its rationale before asking again (as on Android). SetStatus
// changes a permission as the user would in the device settings.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static partial class Permissions
    {
        private static readonly object SyncRoot = new object();
        private static readonly Dictionary<Type, PermissionStatus> Statuses = new Dictionary<Type, PermissionStatus>();
        private static readonly Dictionary<Type, PermissionStatus> RequestAnswers = new Dictionary<Type, PermissionStatus>();
        private static readonly HashSet<Type> DeniedAtPrompt = new HashSet<Type>();

        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().RequestAsync();

        public static bool ShouldShowRationale<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().ShouldShowRationale();

        /// <summary>
        /// Host/test side: the permission as set in the device settings; it clears a denial at a prompt.
        /// </summary>
        public static void SetStatus<TPermission>(PermissionStatus status) where TPermission : BasePermission
        {
            lock (SyncRoot)
            {
                Statuses[typeof(TPermission)] = status;
                DeniedAtPrompt.Remove(typeof(TPermission));
            }
        }

        /// <summary>
        /// Host/test side: what the user answers at the next prompts for this permission.
        /// </summary>
        public static void SetRequestAnswer<TPermission>(PermissionStatus answer) where TPermission : BasePermission
        {
            lock (SyncRoot)
            {
                RequestAnswers[typeof(TPermission)] = answer;
            }
        }

        private static PermissionStatus GetStatus(Type permission)
        {
            lock (SyncRoot)
            {
                return Statuses.TryGetValue(permission, out var status) ? status : PermissionStatus.Unknown;
            }
        }

        /// <summary>
        /// A granted permission is not asked again; otherwise the prompt's answer becomes the status.
        /// </summary>
        private static PermissionStatus Request(Type permission)
        {
            lock (SyncRoot)
            {
                if (Statuses.TryGetValue(permission, out var status) && status == PermissionStatus.Granted)
                {
                    return status;
                }

                status = RequestAnswers.TryGetValue(permission, out var answer) ? answer : PermissionStatus.Denied;
                Statuses[permission] = status;
                if (status == PermissionStatus.Denied)
                {
                    DeniedAtPrompt.Add(permission);
                }
                else
                {
                    DeniedAtPrompt.Remove(permission);
                }

                return status;
            }
        }

        private static bool WasDeniedAtPrompt(Type permission)
        {
            lock (SyncRoot)
            {
                return DeniedAtPrompt.Contains(permission) && GetStatus(permission) == PermissionStatus.Denied;
            }
        }
    }
}
