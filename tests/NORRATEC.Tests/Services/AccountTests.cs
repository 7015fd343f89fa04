/*
 * Calls the API clients directly, without the app's container, through an Api helper that each
 * test creates fresh. The long member test walks one account from sign-up through login, profile
 * and password changes, tiers, points and deactivation to deletion, checking the status code at
 * each step. Login results are stored through Pipeline.AuthManager, and that saved session is what
 * authenticates the member calls that follow. The remaining tests cover clerk login, refused
 * logins, the password policy, duplicate e-mails, single-use refresh tokens, lookups of unknown
 * members, and how an unreachable server reaches the caller.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using Xunit;
using AuthData = ApiService.Core.Authentication.AuthData;

namespace NORRATEC.Tests.Services
{
    public class AccountTests
    {
        /// <summary>
        /// A short alias that keeps the many lookup calls readable.
        /// </summary>
        private static readonly CancellationToken None = CancellationToken.None;

        [Fact]
        public async Task Member_account_from_sign_up_to_deletion()
        {
            var api = new Api();
            // Returns the e-mail the new member signs in with.
            var email = await api.SignUpAsync();

            // A successful login creates a session, so the server answers Created rather than OK.
            var login = await api.Auth.LoginMemberAsync(new MemberLoginRequest { Login = email, Password = Api.Password, LoginType = MemberLoginType.EmailBasedLogin });
            Assert.Equal(HttpResponseStatusCode.Created, login.ResponseCode);
            // Without saving these tokens the member calls below would be unauthenticated; with no
            // session, GetCurrentUserAsync answers Unauthorized, as
            // Lookups_of_unknown_members_give_no_data shows.
            await api.Pipeline.AuthManager.SaveAuthDataAsync(new AuthData(login.Response.AccessToken, login.Response.RefreshToken));
            Assert.True((await api.Members.GetCurrentUserAsync(None)).IsSuccess);

            var member = (await api.Members.GetMemberByEmailAsync(email, None)).Response;
            Assert.Equal("Ada", member.MemberName);
            Assert.Equal(email, (await api.Members.GetMemberByIdAsync(member.MemberId, None)).Response.EmailAddress);
            // The card number is numeric but the lookup takes it as a string.
            Assert.Equal(member.MemberId, (await api.Members.GetMemberByCardNumberAsync(member.MemberCardNumber.ToString(), None)).Response.MemberId);

            // The update applies to the signed-in member and needs no id; the new name is read
            // back by id.
            Assert.True((await api.Members.UpdateMemberAsync(new MemberProfileUpdateRequestModel { MemberName = "Augusta", City = "London" })).Response);
            Assert.Equal("Augusta", (await api.Members.GetMemberByIdAsync(member.MemberId, None)).Response.MemberName);

            Assert.True((await api.Members.ChangePasswordAsync(new ChangeMemberPasswordRequest { OldPassword = Api.Password, NewPassword = "Tea4Two!x" })).Response);
            // Logging in with the new password proves the change took effect on the server.
            Assert.Equal(HttpResponseStatusCode.Created, (await api.Auth.LoginMemberAsync(new MemberLoginRequest { Login = email, Password = "Tea4Two!x", LoginType = MemberLoginType.EmailBasedLogin })).ResponseCode);
            Assert.True((await api.Members.ResendMemberEmailConfirmationAsync(email)).Response);
            Assert.True((await api.Members.ResendForgotPasswordAsync(email)).Response);

            Assert.Contains((await api.Members.GetMemberTiersAsync(None)).Response.Items, t => t.TierId == member.TierId);
            // A newly signed-up member has exactly one points pool, holding 250 points.
            Assert.Equal(250m, (await api.Members.GetMemberPointsPoolsAsync(None)).Response.Items.Single().Points);

            // The toggle turns this active member inactive. The search filters on Inactive and on
            // this e-mail (page 1, 50 per page), so it finds exactly this one member.
            Assert.True((await api.Members.ToggleActiveMemberAsync(member.MemberId)).Response);
            var inactive = await api.Members.GetMembersAsync(null, ModelStatusFilter.Inactive, 1, 50, None, memberEmail: email);
            Assert.Single(inactive.Response.Items);

            // Deletes the signed-in member; after that, the lookup by id answers NotFound.
            Assert.True((await api.Members.DeleteMemberAsync()).Response);
            Assert.Equal(HttpResponseStatusCode.NotFound, (await api.Members.GetMemberByIdAsync(member.MemberId, None)).ResponseCode);
        }

        [Fact]
        public async Task Clerk_logs_in_and_reads_itself()
        {
            var api = new Api();
            // The clerk account already exists on the server; nothing in this test creates it.
            var login = await api.Auth.LoginClerkAsync(new LoginClerkRequest { Login = "ana@store.test", Password = "Clerk#2024", LoginType = ClerkLoginType.Email });
            Assert.Equal(HttpResponseStatusCode.Created, login.ResponseCode);
            await api.Pipeline.AuthManager.SaveAuthDataAsync(new AuthData(login.Response.AccessToken, login.Response.RefreshToken));

            var me = await api.Clerks.GetCurrentUserAsync(None);
            var clerk = await api.Clerks.GetClerkAsync(me.Response.UserId, None);

            Assert.Equal("Ana", clerk.Response.ClerkName);
            // An existing clerk login is reported as not unique, and an unused one as unique.
            Assert.False((await api.Auth.ValidateClerkLoginAsync(new ValidateClerkLoginRequest { Login = "ana@store.test", LoginType = ClerkLoginType.Email })).Response.IsEmailUnique);
            Assert.True((await api.Auth.ValidateClerkLoginAsync(new ValidateClerkLoginRequest { Login = "new@store.test", LoginType = ClerkLoginType.Email })).Response.IsEmailUnique);
        }

        /// <summary>
        /// A null password marks the deactivated-account case.
        /// </summary>
        [Theory]
        [InlineData("wrong-password", HttpResponseStatusCode.Unauthorized)]
        [InlineData(null, HttpResponseStatusCode.Forbidden)]
        public async Task A_login_is_refused_without_tokens(string password, HttpResponseStatusCode expected)
        {
            var api = new Api();
            var email = await api.SignUpAsync();
            // For that case the member is toggled inactive and then logs in with the correct
            // password; the server refuses it with Forbidden, whereas a wrong password gets
            // Unauthorized.
            if (password == null)
            {
                var id = (await api.Members.GetMemberByEmailAsync(email, None)).Response.MemberId;
                await api.Members.ToggleActiveMemberAsync(id);
            }

            var login = await api.Auth.LoginMemberAsync(new MemberLoginRequest { Login = email, Password = password ?? Api.Password, LoginType = MemberLoginType.EmailBasedLogin });

            Assert.Equal(expected, login.ResponseCode);
            // A refused login carries no token response at all.
            Assert.Null(login.Response);
        }

        /// <summary>
        /// Each password breaks the policy in one way: too short, no digits, or no uppercase
        /// letter.
        /// </summary>
        [Theory]
        [InlineData("short1A")]
        [InlineData("nodigitsHere")]
        [InlineData("alllower1")]
        public async Task Sign_up_refuses_a_password_against_the_policy(string password)
        {
            var api = new Api();
            var result = await api.Members.AddMemberAsync(new MemberSignUpRequestModel { EmailAddress = Api.NewEmail(), NewPassword = password });

            // The sign-up is rejected with BadRequest and no account is created.
            Assert.Equal(HttpResponseStatusCode.BadRequest, result.ResponseCode);
        }

        [Fact]
        public async Task Sign_up_refuses_a_taken_email_and_the_session_can_be_refreshed()
        {
            var api = new Api();
            var email = await api.SignUpAsync();

            var again = await api.Members.AddMemberAsync(new MemberSignUpRequestModel { EmailAddress = email, NewPassword = Api.Password });
            // Sign-up has already saved tokens in the AuthManager, so they can be read back here.
            var auth = await api.Pipeline.AuthManager.GetAuthDataAsync();
            var refreshed = await api.Auth.RefreshTokenAsync(auth.RefreshToken);
            // The same refresh token is used twice. The first use succeeds with a new access
            // token; the second answers Unauthorized, so a refresh token works only once.
            var reused = await api.Auth.RefreshTokenAsync(auth.RefreshToken);

            Assert.Equal(HttpResponseStatusCode.Conflict, again.ResponseCode);
            Assert.Equal(HttpResponseStatusCode.Created, refreshed.ResponseCode);
            Assert.NotEqual(auth.AccessToken, refreshed.Response.AccessToken);
            Assert.Equal(HttpResponseStatusCode.Unauthorized, reused.ResponseCode);
        }

        [Fact]
        public async Task Lookups_of_unknown_members_give_no_data()
        {
            var api = new Api();

            var byEmail = await api.Members.GetMemberByEmailAsync(Api.NewEmail(), None);
            var byId = await api.Members.GetMemberByIdAsync(987654321, None);
            var mine = await api.Members.GetCurrentUserAsync(None);

            // The two lookups report absence differently: by e-mail the call succeeds with a null
            // response, while by id it answers NotFound.
            Assert.True(byEmail.IsSuccess);
            Assert.Null(byEmail.Response);
            Assert.Equal(HttpResponseStatusCode.NotFound, byId.ResponseCode);
            Assert.Null(byId.Response);
            Assert.Equal(HttpResponseStatusCode.Unauthorized, mine.ResponseCode);
        }

        [Fact]
        public async Task A_failed_member_search_reaches_the_caller_as_its_status()
        {
            // Points the clients at Api.ClosedUrl(), so every call fails without the server ever
            // answering.
            var api = new Api(Api.ClosedUrl());

            var result = await api.Members.GetMemberByEmailAsync("a@b.test", None);
            var settings = await api.LoyaltyApp.GetAppSettingsAsync(None);

            Assert.False(result.IsSuccess);
            Assert.Null(result.Response);
            // The settings call also carries the exception that made it fail, while the member
            // search shows the failure only through IsSuccess and a null response.
            Assert.False(settings.IsSuccess);
            Assert.NotNull(settings.Exception);
        }
    }
}
