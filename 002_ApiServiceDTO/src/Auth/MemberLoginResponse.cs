using System;

namespace ApiService.DTO.Auth
{
    /// <summary>
    /// The bearer token of the session and the token that renews it.
    /// </summary>
    public class MemberLoginResponse
    {
        public string AccessToken { get; set; }

        public Guid RefreshToken { get; set; }
    }
}
