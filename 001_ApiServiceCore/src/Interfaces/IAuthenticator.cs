/*
 * Adds JWT state to the app auth model: the current token, the scheme in use, the refresh endpoint
 * and an async call that sets the token.
 */
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Enums;

namespace ApiService.Core.Interfaces
{
    public interface IAuthenticator : IAppAuthModel
    {
        string JwtToken { get; }

        AuthSchemaType SchemaType { get; }

        string RefreshTokenEndpoint { get; }

        Task SetJwtTokenAsync();
    }
}
