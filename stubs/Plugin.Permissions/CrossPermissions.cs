// Stand-in for Plugin.Permissions (CrossPermissions): the shared permission service.
using Plugin.Permissions.Abstractions;

namespace Plugin.Permissions
{
    public static class CrossPermissions
    {
        public static IPermissions Current { get; } = new DevicePermissions();
    }
}
