/*
 * The concrete handler puts the refresh token into the v3 refresh path. Before each request it
 * copies the logged user's access token into the request handler's ApiAuth context.
 */
using ApiService.Core.Interfaces;
using System.Threading.Tasks;
using NORRATEC.Core.Auth.Abstraction;

namespace NORRATEC.Core.Handlers
{
    public class JwtRequestHandler : Abstraction.JwtRequestHandlerBase
    {
        protected override string RefreshTokenEndpoint => "v3/auth/refreshToken/{0}";

        public JwtRequestHandler(IRequestHandler requestHandler, IAuthManager authManager, IErrorHandler errorHandler) :
            base(requestHandler, authManager, errorHandler)
        {
        }

        protected override async Task SetRequestHandlerContext()
        {
            var user = await _authManager.GetLoggedUserAsync();
            // With no logged user the token is set to null, which clears any token left over from
            // an earlier user.
            _requestHandler.CurrentContext.ApiAuth.JwtToken = user?.AuthData.AccessToken;
        }
    }
}
