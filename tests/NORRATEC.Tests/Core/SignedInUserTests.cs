/*
 * Exercises sign-in state through the auth manager against the backend at BackendHost.ApiUrl. It
 * covers saving and reading the user and its tokens, member and clerk logins through the business
 * logic, and whether later service calls carry the access token. Some tests write SecureStorage
 * directly to plant unreadable entries, then check the app's recorded logger. Each test gets a
 * fresh CoreApp and runs in the collection for process-wide state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Authentication.Enums;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Tests.Foundation;
using NORRATEC.Tests.Services;
using Xamarin.Essentials;
using Xunit;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace NORRATEC.Tests.Core
{
    [Collection(ProcessWideStateCollection.Name)]
    public sealed class SignedInUserTests : IDisposable
    {
        private readonly CoreApp _app;
        private readonly IAuthManager _authManager;

        public SignedInUserTests()
        {
            // The auth manager is taken from the same app that makes the logins, so it sees
            // whatever a login stores.
            _app = new CoreApp(BackendHost.ApiUrl);
            _authManager = _app.Get<IAuthManager>();
        }

        public void Dispose() => _app.Dispose();

        [Fact]
        public async Task The_auth_manager_keeps_the_user_and_tokens_until_they_are_cleared()
        {
            var tokens = new AuthData("access-1", Guid.NewGuid());
            await _authManager.SaveLoggedUserAsync(new TaskMember("mia@test.au", "Secret#123", MemberLoginType.EmailBasedLogin, 13), tokens);

            var user = Assert.IsType<TaskMember>(await _authManager.GetLoggedUserAsync());
            Assert.Equal(("mia@test.au", "Secret#123", MemberLoginType.EmailBasedLogin, 13), (user.Login, user.Password, user.LoginType, user.CountryId));
            Assert.Equal(tokens, await _authManager.GetAuthDataAsync());
            Assert.Equal(UserType.TaskMember, await _authManager.GetLoggedUserTypeAsync());

            _authManager.ClearLoggedUser();

            Assert.Null(await _authManager.GetLoggedUserAsync());
            Assert.Equal(default, await _authManager.GetAuthDataAsync());
            // Reading the type with no user saved throws, and the check below lets the logger hold
            // only errors whose message is "User is not logged in".
            await Assert.ThrowsAsync<Exception>(() => _authManager.GetLoggedUserTypeAsync());
            Assert.Empty(_app.Logger.Errors.Where(e => e.Message != "User is not logged in"));
        }

        [Fact]
        public async Task A_member_logs_in_with_email_and_password_and_the_next_requests_carry_the_token_until_logout()
        {
            // The address is unique per run, so the sign-up cannot collide with a member already
            // on the backend.
            var email = $"zoe-{Guid.NewGuid():N}@test.au";
            var members = _app.Get<IMemberService>();
            var signUp = await members.AddMemberAsync(new MemberSignUpRequestModel { EmailAddress = email, Name = "Zoe", NewPassword = "Secret#123" });
            Assert.Equal(HttpResponseStatusCode.Created, signUp.ResponseCode);

            var login = await _app.Get<IAuthBusinessLogic>().LoginMemberAsync(new MemberLoginRequest
                { Login = email, Password = "Secret#123", LoginType = MemberLoginType.EmailBasedLogin });

            // A successful login answers Created and has already stored the returned tokens and
            // the member, so the auth manager sees them with no further call.
            Assert.Equal(HttpResponseStatusCode.Created, login.ResponseCode);
            Assert.Equal(new AuthData(login.Response.AccessToken, login.Response.RefreshToken), await _authManager.GetAuthDataAsync());
            var saved = Assert.IsType<TaskMember>(await _authManager.GetLoggedUserAsync());
            Assert.Equal((email, MemberLoginType.EmailBasedLogin), (saved.Login, saved.LoginType));

            // This request succeeds only because it carries the stored token; after
            // ClearLoggedUser the same call answers Unauthorized with a null response.
            var me = await members.GetCurrentUserAsync(CancellationToken.None);
            Assert.Equal(email, me.Response.Email);

            _authManager.ClearLoggedUser();

            var nobody = await members.GetCurrentUserAsync(CancellationToken.None);
            Assert.Equal(HttpResponseStatusCode.Unauthorized, nobody.ResponseCode);
            Assert.Null(nobody.Response);
        }

        [Fact]
        public async Task A_clerk_logs_in_and_the_next_request_is_made_as_that_clerk()
        {
            var login = await _app.Get<IAuthBusinessLogic>().LoginClerkAsync(new LoginClerkRequest
                { Login = "ana@store.test", Password = "Clerk#2024", LoginType = ClerkLoginType.Email });

            Assert.Equal(HttpResponseStatusCode.Created, login.ResponseCode);
            // The login records the user as a clerk, and the next clerk request resolves to the
            // backend user whose id is 11.
            Assert.Equal(UserType.TaskClerk, await _authManager.GetLoggedUserTypeAsync());
            var me = await _app.Get<IClerkService>().GetCurrentUserAsync(CancellationToken.None);
            Assert.Equal(11, me.Response.UserId);
        }

        /// <summary>
        /// A refused login leaves the session that was saved before it in place.
        /// </summary>
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public async Task A_refused_login_keeps_the_previous_session(bool asClerk)
        {
            // A clerk session is saved first, so both refusals can be checked against it: a clerk
            // with a wrong password and a member with an unknown address. Neither Unauthorized
            // answer may replace the tokens or the user.
            var before = new AuthData("access-before", Guid.NewGuid());
            await _authManager.SaveLoggedUserAsync(new TaskClerk("ben@store.test", "Manager#2024", ClerkLoginType.Email), before);
            var logic = _app.Get<IAuthBusinessLogic>();

            var code = asClerk
                ? (await logic.LoginClerkAsync(new LoginClerkRequest { Login = "ana@store.test", Password = "wrong", LoginType = ClerkLoginType.Email })).ResponseCode
                : (await logic.LoginMemberAsync(new MemberLoginRequest { Login = "nobody@test.au", Password = "Secret#123", LoginType = MemberLoginType.EmailBasedLogin })).ResponseCode;

            Assert.Equal(HttpResponseStatusCode.Unauthorized, code);
            Assert.Equal(before, await _authManager.GetAuthDataAsync());
            Assert.IsType<TaskClerk>(await _authManager.GetLoggedUserAsync());
        }

        /// <summary>
        /// One user of each stored kind, each with its own field values, the Apple user also
        /// carrying payment data, so a field lost in storage shows up in the comparison.
        /// </summary>
        public static IEnumerable<object[]> Users => new[]
        {
            new object[] { new TaskMember("0400111222", "Secret#123", MemberLoginType.MobilePhoneBasedLogin, 13) },
            new object[] { new TaskClerk("7", "Clerk#2024", ClerkLoginType.ClerkID) },
            new object[] { new SocialMediaMember("fb-token", 2) },
            new object[] { new AppleUser("apple-1", "apple@test.au", new PaymentData(5, "**** 4242", 1, new DateTime(2030, 1, 31), true)) },
        };

        [Theory]
        [MemberData(nameof(Users))]
        public async Task Every_kind_of_user_comes_back_as_it_was_saved(User user)
        {
            await _authManager.SaveLoggedUserAsync(user, new AuthData("access", Guid.NewGuid()));

            var read = await _authManager.GetLoggedUserAsync();

            Assert.IsType(user.GetType(), read);
            // Strict equivalence also fails on members the read object has beyond the saved one,
            // and the stored type must match the user's own Type.
            Assert.Equivalent(user, read, strict: true);
            Assert.Equal(user.Type, await _authManager.GetLoggedUserTypeAsync());
        }

        [Fact]
        public async Task Clearing_the_tokens_keeps_the_user_but_later_requests_go_without_a_token()
        {
            var login = await _app.Get<IAuthBusinessLogic>().LoginClerkAsync(new LoginClerkRequest
                { Login = "ana@store.test", Password = "Clerk#2024", LoginType = ClerkLoginType.Email });
            Assert.Equal(HttpResponseStatusCode.Created, login.ResponseCode);

            // Only the tokens are removed: the user stays readable, but the next clerk request
            // goes out without a token.
            _authManager.ClearLoggedUserTokens();

            Assert.IsType<TaskClerk>(await _authManager.GetLoggedUserAsync());
            Assert.Equal(default, await _authManager.GetAuthDataAsync());
            Assert.Equal(HttpResponseStatusCode.Unauthorized, (await _app.Get<IClerkService>().GetCurrentUserAsync(CancellationToken.None)).ResponseCode);
        }

        [Fact]
        public async Task Unreadable_user_data_signs_out_and_keeps_the_saved_cards()
        {
            // A card is saved first to show that dropping unreadable user data clears the session
            // but not the payment methods.
            await _app.Get<IPaymentMethodsManager>().AddPaymentMethodAsync(new PaymentData(1, "**** 1111", 1));
            await _authManager.SaveLoggedUserAsync(new SocialMediaMember("fb-token", 2), new AuthData("access", Guid.NewGuid()));
            // The stored entry under the key "user" is overwritten with text that is not valid
            // JSON, so the next read cannot parse it.
            await SecureStorage.SetAsync("user", "{ not json");

            Assert.Null(await _authManager.GetLoggedUserAsync());

            // The parse failure is logged exactly once, and the tokens are cleared along with the
            // user.
            Assert.Single(_app.Logger.Errors);
            Assert.Equal(default, await _authManager.GetAuthDataAsync());
            Assert.Equal("**** 1111", Assert.Single(await _app.Get<IPaymentMethodsManager>().GetPaymentMethodsAsync()).CardNumber);
        }

        [Fact]
        public async Task A_refresh_token_that_is_no_guid_reads_as_no_tokens()
        {
            // Both tokens are written straight under their storage keys. The refresh token is read
            // as a Guid, so this value fails with a single logged FormatException and the read
            // yields the default AuthData.
            await SecureStorage.SetAsync("accessToken", "access");
            await SecureStorage.SetAsync("refreshToken", "not-a-guid");

            Assert.Equal(default, await _authManager.GetAuthDataAsync());
            Assert.IsType<FormatException>(Assert.Single(_app.Logger.Errors));
        }

        [Fact]
        public async Task Saving_no_user_is_logged_and_stores_no_tokens()
        {
            // A null user throws ArgumentNullException, which is also logged, and the tokens
            // passed alongside it are not stored.
            await Assert.ThrowsAsync<ArgumentNullException>(() => _authManager.SaveLoggedUserAsync(null, new AuthData("access", Guid.NewGuid())));

            Assert.IsType<ArgumentNullException>(Assert.Single(_app.Logger.Errors));
            Assert.Equal(default, await _authManager.GetAuthDataAsync());
        }
    }
}
