/*
 * Exercises the Facebook and Apple sign-in services end to end against the shared test server,
 * through services resolved from ServicesTestBase's container. The constructor logs the Facebook
 * client out, clears its test hooks and clears the logged user, so every test starts
 * unauthenticated. Each test steers the outcome through hooks on the platform clients: a login
 * token, a failure flag, or an Apple account. It then checks the result status, the user
 * IAuthManager holds, and the member the server reports as current.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using AuthenticationServices;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Enums;
using NORRATEC.Mvvm.Models;
using Plugin.FacebookClient;
using Xamarin.Essentials;
using Xunit;

namespace NORRATEC.Tests.NorratecServices
{
    /// <summary>
    /// Shares a collection with other tests that change process-wide state, so xUnit runs them one
    /// at a time. The base class replaces the global service provider, Application.Current and
    /// device settings.
    /// </summary>
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class SignInTests : ServicesTestBase
    {
        /// <summary>
        /// Equal to the app id in FacebookSettingsStore's default settings, so a member linked
        /// under this id is the one the sign-in finds.
        /// </summary>
        private const int FacebookAppId = 4711;
        private static FacebookClientManager Facebook => (FacebookClientManager)CrossFacebookClient.Current;

        public SignInTests()
        {
            // The activity has started the Facebook SDK, and nobody is signed in.
            Resolve<IAppInstanceSettings>().IsFacebookClientInitialized = true;
            // Without the logout and hook reset, a session or token left by an earlier test could
            // make IsSignedIn true.
            Facebook.Logout();
            (Facebook.TestLoginToken, Facebook.TestLoginFails) = (null, false);
            Resolve<IAuthManager>().ClearLoggedUser();
        }

        /// <summary>
        /// Asks the server whose session is current. A failed call, such as one made with nobody
        /// logged in, yields 0, so tests can compare ids without null checks.
        /// </summary>
        private static async Task<long> CurrentMemberIdAsync()
        {
            var currentUser = await Resolve<IMemberService>().GetCurrentUserAsync(CancellationToken.None);
            return currentUser.IsSuccess ? currentUser.Response.UserId : 0;
        }

        [Fact]
        public async Task Facebook_sign_in_logs_the_linked_member_in_and_saves_the_session()
        {
            // A fresh GUID, so the long-lived server never already holds a link for this id.
            var facebookUserId = "fb-" + Guid.NewGuid().ToString("N");
            var linked = await Resolve<IMemberService>().CreateSocialMediaMemberAsync(new CreateSocialMediaMemberRequest
            {
                SocialMediaId = facebookUserId, AppId = FacebookAppId, EmailAddress = facebookUserId + "@example.com", MemberName = "Fay"
            });
            // The client returns this value as the login token. The assertions below show it ends
            // up as the user's SocialMediaAccessToken and maps to the member created with the same
            // SocialMediaId.
            Facebook.TestLoginToken = facebookUserId;

            var result = await Resolve<IFacebookLoginService>().SignInAsync(CancellationToken.None);

            Assert.Equal(FacebookActionStatus.Completed, result.Status);
            Assert.True(Resolve<IFacebookLoginService>().IsSignedIn());
            var user = Assert.IsType<SocialMediaMember>(await Resolve<IAuthManager>().GetLoggedUserAsync());
            Assert.Equal((facebookUserId, FacebookAppId), (user.SocialMediaAccessToken, user.SocialMediaAppId));
            Assert.Equal(linked.Response.MemberId, await CurrentMemberIdAsync());
        }

        [Theory]
        [InlineData("cancelled", FacebookActionStatus.Canceled)]
        [InlineData("failed", FacebookActionStatus.Error)]
        [InlineData("not linked", FacebookActionStatus.Error)]
        [InlineData("no app id", FacebookActionStatus.Error)]
        public async Task A_facebook_sign_in_that_does_not_complete_leaves_nobody_signed_in(string outcome, FacebookActionStatus expected)
        {
            // "cancelled" changes nothing: with no token and no failure flag the client's login
            // comes back as Canceled.
            switch (outcome)
            {
                case "failed": Facebook.TestLoginFails = true; break;
                case "not linked": Facebook.TestLoginToken = "fb-nobody"; break;
                case "no app id":
                    Facebook.TestLoginToken = "fb-nobody";
                    // Replacing the settings with default takes away the app id, so even a token
                    // that would otherwise be tried ends in Error.
                    Resolve<FacebookSettingsStore>().Settings = default;
                    break;
            }

            var result = await Resolve<IFacebookLoginService>().SignInAsync(CancellationToken.None);

            Assert.Equal(expected, result.Status);
            Assert.False(Resolve<IFacebookLoginService>().IsSignedIn());
            Assert.Null(await Resolve<IAuthManager>().GetLoggedUserAsync());
        }

        [Fact]
        public async Task Apple_sign_in_logs_the_member_in_again_when_apple_no_longer_sends_the_email()
        {
            // Resolved as the concrete type so the test can set TestAccount and later query the
            // credential state directly.
            var apple = Resolve<AppleSignInService>();
            var appleUserId = "apple-" + Guid.NewGuid().ToString("N");
            apple.TestAccount = new AppleAccount { UserId = appleUserId, Token = "identity-token", Email = appleUserId + "@example.com", Name = "Ada", FamilyName = "Lee" };
            var signWithApple = Resolve<ISignWithAppleService>();

            Assert.True(signWithApple.IsSignWithAppleAvailable);
            Assert.True(await signWithApple.SignWithAppleAsync());
            var user = Assert.IsType<AppleUser>(await Resolve<IAuthManager>().GetLoggedUserAsync());
            Assert.Equal((appleUserId, appleUserId + "@example.com"), (user.AppleUserId, user.Email));
            var memberId = await CurrentMemberIdAsync();
            Assert.NotEqual(0, memberId);

            // After the session is cleared, signing in again with the same Apple account must
            // resolve to the member created the first time, not to a new one.
            Resolve<IAuthManager>().ClearLoggedUser();
            Assert.True(await signWithApple.SignWithAppleAsync());
            Assert.Equal(memberId, await CurrentMemberIdAsync());
        }

        [Fact]
        public async Task Apple_sign_in_fails_without_an_apple_id_or_offline()
        {
            var signWithApple = Resolve<ISignWithAppleService>();

            // With no TestAccount set, the Apple flow is cancelled. The service logs an
            // OperationCanceledException and returns false instead of throwing.
            Assert.False(await signWithApple.SignWithAppleAsync());
            Assert.IsType<OperationCanceledException>(Assert.Single(LoggedErrors));

            Resolve<AppleSignInService>().TestAccount = new AppleAccount { UserId = "apple-offline", Token = "t" };
            // The finally block restores Internet over Ethernet even if the assertion fails, so
            // later tests are not left offline.
            Connectivity.SetNetworkAccess(NetworkAccess.None);
            try
            {
                Assert.False(await signWithApple.SignWithAppleAsync());
            }
            finally
            {
                Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.Ethernet);
            }

            // Offline, Apple was not even asked.
            Assert.Equal(SignWithAppleCredentialState.NotFound, await Resolve<AppleSignInService>().GetCredentialStateAsync("apple-offline"));
            // Neither failed attempt left a user logged in.
            Assert.Null(await Resolve<IAuthManager>().GetLoggedUserAsync());
        }
    }
}
