using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Users;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using AuthData = ApiService.Core.Authentication.AuthData;
using ApiService.DTO.Enums;
using ApiService.DTO.Member;
using ApiService.Interfaces;
using NORRATEC.DependencyInjection;
using NORRATEC.Framework.Forms;
using NORRATEC.Tests.Foundation;
using StrongInject;
using Xunit;

namespace NORRATEC.Tests.Start
{
    [Collection(ProcessWideStateCollection.Name)]
    public class ContainerServicesTests : AppStartTestBase
    {
        [Fact]
        public void Every_service_the_module_registers_resolves_from_the_app_container()
        {
            StartApp();
            var module = typeof(NorratecFrameworkFormsModule);
            var services = module.GetCustomAttributesData()
                .Where(a => a.AttributeType == typeof(RegisterAttribute))
                .SelectMany(a => a.ConstructorArguments.Last().Value is IReadOnlyCollection<CustomAttributeTypedArgument> asTypes && asTypes.Count > 0
                    ? asTypes.Select(t => (Type)t.Value)
                    : new[] { (Type)a.ConstructorArguments[0].Value })
                .Distinct()
                .ToList();
            // The platform services come from the Android part through the DependencyService:
            // without it they resolve to nothing.
            var platformServices = module.GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .Where(m => m.GetCustomAttribute<FactoryAttribute>() != null)
                .Select(m => m.ReturnType);

            var failures = new List<string>();
            foreach (var service in services.Concat(platformServices))
            {
                try
                {
                    var instance = typeof(NorratecServiceProvider).GetMethod(nameof(NorratecServiceProvider.ResolveService))
                        .MakeGenericMethod(service).Invoke(NorratecServiceProvider.Instance, null);
                    if (instance == null && services.Contains(service))
                        failures.Add(service.Name + " resolved to null");
                }
                catch (TargetInvocationException e)
                {
                    failures.Add(service.Name + ": " + e.InnerException?.Message);
                }
            }

            Assert.True(services.Count > 100);
            Assert.Empty(failures);
        }

        [Fact]
        public async Task A_member_signs_up_logs_in_and_is_read_back_through_the_app_containers_services()
        {
            StartApp();
            var email = $"m{Guid.NewGuid():N}@example.test";
            var signUp = await Resolve<IMemberService>().AddMemberAsync(new MemberSignUpRequestModel
            {
                EmailAddress = email, Name = "Ann", Surname = "Lee", NewPassword = "Coffee123", MobilePhoneCountryId = 13,
            });
            Assert.True(signUp.IsSuccess);

            var login = await Resolve<IAuthService>().LoginMemberAsync(new MemberLoginRequest
            {
                Login = email, Password = "Coffee123", LoginType = MemberLoginType.EmailBasedLogin, MobilePhoneCountryId = 13,
            });
            await Resolve<IAuthManager>().SaveLoggedUserAsync(
                new TaskMember(email, "Coffee123", MemberLoginType.EmailBasedLogin, 13),
                new AuthData(login.Response.AccessToken, login.Response.RefreshToken));
            await Resolve<IAuthenticator>().SetJwtTokenAsync();
            var member = await Resolve<IMemberService>().GetCurrentUserAsync(CancellationToken.None);

            Assert.True(member.IsSuccess);
            Assert.True(member.Response.IsAuthenticated);
            Assert.Equal(email, member.Response.Email);
        }
    }
}
