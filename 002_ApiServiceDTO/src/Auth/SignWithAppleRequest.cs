/*
 * Sign in with Apple request holding the token and user id, plus the email and names when they are
 * supplied.
 */
namespace ApiService.DTO.Auth
{
    public struct SignWithAppleRequest
    {
        public string Email { get; }
        public string Name { get; }
        public string FamilyName { get; }

        public string Token { get; }
        public string UserId { get; }

        public SignWithAppleRequest(string email, string name, string familyName, string token,
            string userId)
        {
            Email = email;
            Name = name;
            FamilyName = familyName;
            Token = token;
            UserId = userId;
        }

        /// <summary>
        /// Token-only form: email, name and family name are left null, so anything reading this
        /// request sees no profile data.
        /// </summary>
        public SignWithAppleRequest(string token, string userId)
        {
            Email = null;
            Name = null;
            FamilyName = null;
            Token = token;
            UserId = userId;
        }
    }
}
