/*
 * Runs the Facebook OAuth token flow over plain HTTP. GetFacebookUrl builds the login dialog
 * address from the app key and the requested scopes. After login, GetAccessToken takes the token
 * from the redirect URL, AuthorizeAsync uses it to fetch the user's profile, and LogoffAsync uses
 * it to revoke the app's permissions. No token is stored here, so each call takes it as an
 * argument.
 */
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Extensions;
using NORRATEC.Mvvm.Models;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Linq;
using NORRATEC.Interfaces.Enums;

namespace NORRATEC.Services
{
    public class FacebookAuthService : IFacebookAuthService
    {

        /// <summary>
        /// For a redirect ending "#access_token=abc&amp;expires_in=3600", the token group captures
        /// "abc" and expiry captures "3600".
        /// </summary>
        const string TokenRegexPattern = @"https://www.facebook.com/connect/login_success.html#access_token=(?<token>.*)&expires_in=(?<expiry>.*)$";

        private readonly ISettingsManager _settingsManager;
        private readonly string _facebookUserUrl;


        public FacebookAuthService(ISettingsManager settingsManager)
        {          
            _settingsManager = settingsManager;
            // The token is appended to the end of this string, so the field list fixes which
            // profile fields are returned.
            _facebookUserUrl = $"https://graph.facebook.com/me?fields=id,email,first_name,last_name,gender,birthday&access_token=";
        }

        public async Task<IFacebookUser> AuthorizeAsync(string accessToken)
        {
            var url = _facebookUserUrl + accessToken;

            using (var httpClient = new HttpClient())
            {
                var result = await httpClient.GetStringAsync(url);

                // The JSON is mapped onto FacebookUserModel and returned through the IFacebookUser
                // interface.
                return JsonConvert.DeserializeObject<FacebookUserModel>(result);
            }
        }

        public async Task LogoffAsync(string accessToken)
        {
            // perform logout
            using (var httpClient = new HttpClient())
            {
                // A non-success status makes GetStringAsync throw, so a failed revoke surfaces to
                // the caller.
                await httpClient.GetStringAsync("https://graph.facebook.com/me/permissions?method=delete&access_token=" + accessToken);
            }
        }

        public string GetAccessToken(string url)
        {
            var tokenMatch = Regex.Match(url, TokenRegexPattern);
            // Gives null for any URL that does not match the redirect pattern.
            return tokenMatch.Success ? tokenMatch.Groups["token"].Value : null;
        }

        public string GetFacebookUrl(params FacebookPermission[] permissions)
        {
            var url = $"https://www.facebook.com/dialog/oauth?client_id={_settingsManager?.FacebookAppKey}&response_type=token&redirect_uri=https://www.facebook.com/connect/login_success.html&display=popup&scope=";
            // Each permission's description becomes one scope name, so two permissions described
            // as "email" and "public_profile" give "email,public_profile".
            var permissionsStrings = permissions.Select(x => x.GetDescription()).ToArray();
            var scope = String.Join(",", permissionsStrings);
            return url + scope;
        }
    }
}
