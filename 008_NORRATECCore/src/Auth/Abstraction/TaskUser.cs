/*
 * Base for users who sign in with a login and password, stored next to the token pair they
 * inherit.
 */
namespace NORRATEC.Core.Auth.Abstraction
{
    public abstract class TaskUser : User
    {
        public string Login { get; }
        public string Password { get; }

        protected TaskUser(AuthData authData, string login, string password) : base(authData)
        {
            Login = login;
            Password = password;
        }
    }
}
