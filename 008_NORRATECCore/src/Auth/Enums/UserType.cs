/*
 * Kinds of user that User.UserType maps each concrete subclass onto.
 */
namespace NORRATEC.Core.Auth.Enums
{
    public enum UserType
    {
        TaskMember,
        TaskClerk,
        SocialMediaMember,
        AppleUser
    }
}
