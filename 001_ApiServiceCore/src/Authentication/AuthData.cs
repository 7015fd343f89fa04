/*
 * Immutable pair of a string access token and a Guid refresh token.
 */
using System;

namespace ApiService.Core.Authentication
{
    public struct AuthData
    {
        public string AccessToken { get; }
        public Guid RefreshToken { get; }

        public AuthData(string accessToken, Guid refreshToken)
        {
            AccessToken = accessToken;
            RefreshToken = refreshToken;
        }
    }
}
