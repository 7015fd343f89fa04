// Stand-in for Plugin.FacebookClient (FacebookClientManager): there is no Facebook app or account
// on this machine, so a login is cancelled and nobody is signed in, unless a test has set
// TestLoginToken; then the login completes and that token is active until TestTokenLifetime ends.
// A test may set TestLoginFails to make the login answer an error.
using System;
using System.Threading.Tasks;

namespace Plugin.FacebookClient
{
    public class FacebookClientManager : IFacebookClient
    {
        /// <summary>
        /// The token the next login hands out; null (no account) unless a test sets it.
        /// </summary>
        public string TestLoginToken { get; set; }

        public TimeSpan TestTokenLifetime { get; set; } = TimeSpan.FromHours(1);

        public bool TestLoginFails { get; set; }

        public bool IsLoginSupported => true;

        public string ActiveToken { get; private set; }

        public DateTime TokenExpirationDate { get; private set; }

        public Task<FacebookResponse<bool>> LoginAsync(string[] permissions, FacebookPermissionType permissionType)
        {
            if (TestLoginFails)
            {
                return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Error, false));
            }

            if (string.IsNullOrEmpty(TestLoginToken))
            {
                return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Canceled, false));
            }

            ActiveToken = TestLoginToken;
            TokenExpirationDate = DateTime.UtcNow.Add(TestTokenLifetime);
            return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Completed, true));
        }

        public void Logout()
        {
            ActiveToken = null;
            TokenExpirationDate = default;
        }
    }
}
