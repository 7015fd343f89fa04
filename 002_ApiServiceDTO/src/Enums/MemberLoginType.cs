/*
 * Member login identifiers; the values jump from 1 to 3, leaving 2 unnamed.
 */
namespace ApiService.DTO.Enums
{
    public enum MemberLoginType
    {
        MemberId,
        MobilePhoneBasedLogin,
        EmailBasedLogin = 3,
        MemberCardNumberBasedLogin = 4,
    }
}
