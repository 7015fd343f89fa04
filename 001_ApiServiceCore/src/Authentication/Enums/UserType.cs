/*
 * Lists the kinds of logged-in user returned by the auth manager's user type query.
 */
namespace ApiService.Core.Authentication.Enums
{
    public enum UserType
    {
        TaskMember,
        TaskClerk,
        SocialMediaMember,
        AppleUser
    }
}
