/*
 * Stores and reads the logged-in user and their auth data. A user can be saved together with auth
 * data, or auth data can be saved alone. The user, their type and their auth data can each be
 * read. Clearing removes either the whole user or only its tokens.
 */
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;

namespace ApiService.Core.Interfaces
{
    public interface IAuthManager
    {
        Task<User> GetLoggedUserAsync();

        Task<UserType> GetLoggedUserTypeAsync();

        Task<AuthData> GetAuthDataAsync();

        Task SaveLoggedUserAsync(User user, AuthData authData);

        Task SaveAuthDataAsync(AuthData authData);

        void ClearLoggedUser();

        void ClearLoggedUserTokens();
    }
}
