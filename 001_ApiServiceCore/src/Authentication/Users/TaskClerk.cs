/*
 * TaskUser whose login carries a ClerkLoginType as well.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.DTO.Clerks;

namespace ApiService.Core.Authentication.Users
{
    public sealed class TaskClerk : TaskUser
    {
        public ClerkLoginType LoginType { get; }

        public TaskClerk(string login, string password, ClerkLoginType loginType) : base(login, password)
        {
            LoginType = loginType;
        }
    }
}
