using System.Threading.Tasks;

namespace NORRATEC.Core.Auth.Abstraction
{
    public interface IAuthManager
    {
        /// <summary>
        /// Returns Task containing a User, or null if not logged in.
        /// </summary>
        Task<User> GetLoggedUserAsync();
        /// <summary>
        /// Persists the user so later GetLoggedUserAsync calls see tokens that have been renewed.
        /// </summary>
        Task SaveLoggedUserAsync(User user);
        void ClearLoggedUser();
    }
}
