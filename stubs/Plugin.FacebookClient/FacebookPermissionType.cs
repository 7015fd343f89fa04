// Stand-in for Plugin.FacebookClient (FacebookPermissionType): the kind of permissions a login asks for.
namespace Plugin.FacebookClient
{
    public enum FacebookPermissionType
    {
        Read
    }
}
