// Stand-in for Plugin.FacebookClient (FacebookClientManager): there is no Facebook app or account
// on this machine, so a login is cancelled and nobody is signed in, unless a test has set
// TestLoginToken; then the login completes and that token is active until TestTokenLifetime ends.
// A test may set TestLoginFails to make the login answer an error. On Android the activity starts
// the SDK (Initialize) and forwards its activity results to it (OnActivityResult).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;

namespace Plugin.FacebookClient
{
    public class FacebookClientManager : IFacebookClient
    {
        private static readonly List<(int RequestCode, Result ResultCode)> ForwardedResults = new List<(int, Result)>();

        /// <summary>
        /// Android: the activity the SDK was started with.
        /// </summary>
        public static Activity Activity { get; private set; }

        /// <summary>
        /// Android: the activity results handed to the SDK, oldest first (a login in progress
        /// would complete from them; logins here complete at once, so none waits).
        /// </summary>
        public static IReadOnlyList<(int RequestCode, Result ResultCode)> ActivityResults
        {
            get { lock (ForwardedResults) return ForwardedResults.ToList(); }
        }

        public static void Initialize(Activity activity) => Activity = activity;

        public static void OnActivityResult(int requestCode, Result resultCode, Intent data)
        {
            lock (ForwardedResults)
            {
                ForwardedResults.Add((requestCode, resultCode));
            }
        }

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
