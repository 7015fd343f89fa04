/*
 * Facebook sign-in contract that builds a login URL from permissions, reads an access token from a
 * URL, then authorizes or logs off with that token.
 */
using NORRATEC.Interfaces.Enums;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface IFacebookAuthService
    {
        string GetFacebookUrl(params FacebookPermission[] permissions);
        Task<IFacebookUser> AuthorizeAsync(string accessToken);
        string GetAccessToken(string url);
        Task LogoffAsync(string accessToken);
    }
}
