/*
 * Adapts an IAppAuthModel into an IAuthenticator with the V3 schema fixed. ApiUrl and ApiKey are
 * read from the wrapped model on every access. The SSL keys and proxy values are copied once in
 * the constructor. JwtToken stays unset until SetJwtTokenAsync has completed, so requests
 * authenticated before that call get no bearer token.
 */
using ApiService.Core.Enums;
using ApiService.Core.Interfaces;
using System.Threading.Tasks;

namespace ApiService.Core.Authentication
{
    public sealed class Authenticator : IAuthenticator, IAppAuthModel
    {
        private readonly IAppAuthModel _appAuthModel;
        private readonly IAuthManager _authManager;

        public string ApiUrl => _appAuthModel.ApiUrl;
        public string ApiKey => _appAuthModel.ApiKey;
        public string ApiSslPublicKey { get; }
        public string FallbackApiSslPublicKey { get; }
        public string ProxyHost { get; }
        public string ProxyPort { get; }
        public string JwtToken { get; private set; }
        public AuthSchemaType SchemaType { get; }
        public string RefreshTokenEndpoint { get; }

        public Authenticator(IAppAuthModel appAuthModel, IAuthManager authManager)
        {
            _appAuthModel = appAuthModel;
            _authManager = authManager;
            ApiSslPublicKey = appAuthModel.ApiSslPublicKey;
            FallbackApiSslPublicKey = appAuthModel.FallbackApiSslPublicKey;
            ProxyHost = appAuthModel.ProxyHost;
            ProxyPort = appAuthModel.ProxyPort;
            // With V3Schema, FlurlExtensions.Authenticate adds both the ClientAppKey and
            // ClientAppSignature headers.
            SchemaType = AuthSchemaType.V3Schema;
            // Composite format string; callers fill {0}, for example through string.Format.
            RefreshTokenEndpoint = "v3/auth/refreshToken/{0}";
        }

        /// <summary>
        /// Stores only the AccessToken from the auth manager; the refresh token it returns is
        /// dropped.
        /// </summary>
        public async Task SetJwtTokenAsync()
        {
            var authData = await _authManager.GetAuthDataAsync();
            JwtToken = authData.AccessToken;
        }
    }
}
