// Stand-in for Plugin.Permissions (Plugin.Permissions.Abstractions.PermissionStatus): the state of
// a permission.
namespace Plugin.Permissions.Abstractions
{
    public enum PermissionStatus
    {
        Denied,
        Disabled,
        Granted,
        Restricted,
        Unknown
    }
}
