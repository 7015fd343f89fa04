using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.Auth
{
    /// <summary>
    /// The signed-in member's context as the backend reports it.
    /// </summary>
    public class MemberAuthData
    {
        public ApiUserAuthContextType AuthContextType { get; set; }

        public bool IsAuthenticated { get; set; }

        public long UserId { get; set; }

        public long MemberCardNumber { get; set; }

        public string AuthNiceName { get; set; }

        public string Email { get; set; }

        public int? LoyaltyAppId { get; set; }
    }
}
