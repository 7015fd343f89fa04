// Stand-in for Xamarin.Essentials.Permissions.BasePermission: one kind of device permission; its
// state is kept by Permissions under the permission's type.
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static partial class Permissions
    {
        public abstract class BasePermission
        {
            public virtual Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(GetStatus(GetType()));

            public virtual Task<PermissionStatus> RequestAsync() => Task.FromResult(Request(GetType()));

            public virtual bool ShouldShowRationale() => WasDeniedAtPrompt(GetType());
        }
    }
}
