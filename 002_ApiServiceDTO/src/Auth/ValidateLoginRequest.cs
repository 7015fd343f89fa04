using ApiService.DTO.Enums;

namespace ApiService.DTO.Auth
{
    /// <summary>
    /// Asks whether a member with this login exists; Login is read according to LoginType.
    /// </summary>
    public class ValidateLoginRequest
    {
        public string Login { get; set; }

        public MemberLoginType LoginType { get; set; }

        public int MobilePhoneCountryId { get; set; }
    }
}
