using ApiService.DTO.Enums;

namespace ApiService.DTO.Auth
{
    /// <summary>
    /// Login is read according to LoginType; MobilePhoneCountryId only matters for a phone login.
    /// </summary>
    public class MemberLoginRequest
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public MemberLoginType LoginType { get; set; }

        public int MobilePhoneCountryId { get; set; }
    }
}
