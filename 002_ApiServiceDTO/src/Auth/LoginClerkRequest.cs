/*
 * Clerk credentials: login, password and a ClerkLoginType value.
 */
using ApiService.DTO.Clerks;

namespace ApiService.DTO.Auth
{
    public class LoginClerkRequest
    {
        public string Login { get; set; }

        public string Password { get; set; }

        public ClerkLoginType LoginType { get; set; }
    }
}
