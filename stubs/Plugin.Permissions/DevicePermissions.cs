// Stand-in for Plugin.Permissions (PermissionsImplementation): the device's permission state.
// Every permission starts Unknown (never asked). A request shows the system prompt, whose answer
// is what the host or a test set with SetRequestAnswer, Denied by default since no user is here;
// SetStatus changes a permission as the user would in the device settings.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions
{
    public class DevicePermissions : IPermissions
    {
        private readonly object _syncRoot = new object();
        private readonly Dictionary<Type, PermissionStatus> _statuses = new Dictionary<Type, PermissionStatus>();
        private readonly Dictionary<Type, PermissionStatus> _requestAnswers = new Dictionary<Type, PermissionStatus>();

        public void SetStatus<T>(PermissionStatus status) where T : BasePermission, new()
        {
            lock (_syncRoot)
            {
                _statuses[typeof(T)] = status;
            }
        }

        public void SetRequestAnswer<T>(PermissionStatus answer) where T : BasePermission, new()
        {
            lock (_syncRoot)
            {
                _requestAnswers[typeof(T)] = answer;
            }
        }

        public Task<PermissionStatus> CheckPermissionStatusAsync<T>() where T : BasePermission, new()
        {
            lock (_syncRoot)
            {
                return Task.FromResult(_statuses.TryGetValue(typeof(T), out var status) ? status : PermissionStatus.Unknown);
            }
        }

        /// <summary>
        /// A granted permission is not asked again; otherwise the prompt's answer becomes the status.
        /// </summary>
        public Task<PermissionStatus> RequestPermissionAsync<T>() where T : BasePermission, new()
        {
            lock (_syncRoot)
            {
                if (_statuses.TryGetValue(typeof(T), out var status) && status == PermissionStatus.Granted)
                {
                    return Task.FromResult(status);
                }

                status = _requestAnswers.TryGetValue(typeof(T), out var answer) ? answer : PermissionStatus.Denied;
                _statuses[typeof(T)] = status;
                return Task.FromResult(status);
            }
        }
    }
}
