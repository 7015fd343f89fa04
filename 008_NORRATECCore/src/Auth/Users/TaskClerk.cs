/*
 * A sealed login-and-password user of the clerk kind, carrying its ClerkLoginType. User.UserType
 * checks it first and maps it to TaskClerk.
 */
using ApiService.DTO.Clerks;
using NORRATEC.Core.Auth.Abstraction;

namespace NORRATEC.Core.Auth.Users
{
    public sealed class TaskClerk : TaskUser
    {
        public ClerkLoginType LoginType { get; }

        public TaskClerk(AuthData authData, string login, string password, ClerkLoginType clerkLoginType) : base(
            authData, login, password)
        {
            LoginType = clerkLoginType;
        }
    }
}
