/*
 * Immutable pair of an access token string and a Guid refresh token; a refresh replaces the whole
 * pair.
 */
using System;

namespace NORRATEC.Core.Auth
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
