// Stand-in for Plugin.Permissions (BasePermission): the base of the permission kinds.
namespace Plugin.Permissions
{
    public abstract class BasePermission
    {
    }
}
