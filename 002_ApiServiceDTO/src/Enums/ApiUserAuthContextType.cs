/*
 * Kind of user behind an API call: the app itself, a clerk or a member.
 */
namespace ApiService.DTO.Enums
{
    public enum ApiUserAuthContextType
    {
        App,
        Clerk,
        Member
    }
}
