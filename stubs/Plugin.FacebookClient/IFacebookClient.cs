// Stand-in for Plugin.FacebookClient (IFacebookClient): the sign-in members the services call.
using System;
using System.Threading.Tasks;

namespace Plugin.FacebookClient
{
    public interface IFacebookClient
    {
        bool IsLoginSupported { get; }

        string ActiveToken { get; }

        DateTime TokenExpirationDate { get; }

        Task<FacebookResponse<bool>> LoginAsync(string[] permissions, FacebookPermissionType permissionType);

        void Logout();
    }
}
