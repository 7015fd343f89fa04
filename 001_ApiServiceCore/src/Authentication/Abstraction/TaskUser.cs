/*
 * Base for users who sign in with a login and password, both stored unchanged.
 */
namespace ApiService.Core.Authentication.Abstraction
{
    public abstract class TaskUser : User
    {
        public string Login { get; }
        public string Password { get; }

        protected TaskUser(string login, string password)
        {
            Login = login;
            Password = password;
        }
    }
}
