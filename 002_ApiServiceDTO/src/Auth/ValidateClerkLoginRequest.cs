/*
 * Holds the clerk login value and whether it is an email, clerk id or alpha name.
 */
using ApiService.DTO.Clerks;

namespace ApiService.DTO.Auth
{
    public struct ValidateClerkLoginRequest
    {
        public string Login { get; set; }

        public ClerkLoginType LoginType { get; set; }
    }
}
