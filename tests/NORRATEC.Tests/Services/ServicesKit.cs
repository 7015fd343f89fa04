using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using ApiService.Common.Enums;
using ApiService.Common.Services;
using ApiService.Core.Authentication;
using ApiService.Core.Handlers;
using ApiService.DTO.Member;
using ApiService.Services;
using ApiService.Services.ApiServices;
using Backend;
using NORRATEC.Tests.ApiServiceCore;
using Xunit;

namespace NORRATEC.Tests.Services
{
    /// <summary>
    /// The backend stand-in, started once in this process on a free loopback port.
    /// </summary>
    internal static class BackendHost
    {
        private static readonly Lazy<string> Url = new Lazy<string>(() => BackendServer.Address(BackendServer.Start("http://127.0.0.1:0")) + "/api/");

        public static string ApiUrl => Url.Value;
    }

    /// <summary>
    /// The REST services as the framework module registers them, over one request pipeline (with
    /// its own session) pointed at the backend.
    /// </summary>
    internal sealed class Api
    {
        public const string Password = "Coffee123";

        public Api(string apiUrl = null)
        {
            Pipeline.Settings.ApiUrl = apiUrl ?? BackendHost.ApiUrl;
            Handler = Pipeline.CreateRequestHandler();
        }

        public ApiPipeline Pipeline { get; } = new ApiPipeline();
        public RequestHandler Handler { get; }
        public ServiceAssignmentSemaphoreProvider Semaphores { get; } = new ServiceAssignmentSemaphoreProvider();

        public AuthService Auth => new AuthService(Handler);
        public MemberService Members => new MemberService(Handler);
        public ClerkService Clerks => new ClerkService(Handler);
        public LocationService Locations => new LocationService(Handler);
        public LoyaltyAppService LoyaltyApp => new LoyaltyAppService(Handler);
        public LoyaltyMemberService LoyaltyMember => new LoyaltyMemberService(Handler);
        public OnlineMenuService Menu => new OnlineMenuService(Handler);
        public ProductService Products => new ProductService(Handler);
        public OnlineOrderService Orders => new OnlineOrderService(Handler);
        public CreditCardService Cards => new CreditCardService(Handler);
        public AccountProviderService Accounts => new AccountProviderService(Handler, Pipeline.Logger);
        public ImageApiService ImageApi => new ImageApiService(Handler);

        public static string NewEmail() => $"m{Guid.NewGuid():N}@example.test";

        /// <summary>
        /// An API URL on a loopback port nothing listens on.
        /// </summary>
        public static string ClosedUrl()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return $"http://127.0.0.1:{port}/api/";
        }

        /// <summary>
        /// Signs a new member up and keeps the tokens it answers with, as the app does.
        /// </summary>
        public async Task<string> SignUpAsync(string email = null)
        {
            email ??= NewEmail();
            var result = await Members.AddMemberAsync(new MemberSignUpRequestModel
            {
                EmailAddress = email,
                Name = "Ada",
                Surname = "Lovelace",
                NewPassword = Password,
                MobilePhone = "04" + Math.Abs(email.GetHashCode() % 100000000).ToString("D8"),
                MobilePhoneCountryId = 13,
            });
            Assert.Equal(HttpResponseStatusCode.Created, result.ResponseCode);
            await Pipeline.AuthManager.SaveAuthDataAsync(new AuthData(result.Response.AccessToken, result.Response.RefreshToken));
            return email;
        }

        /// <summary>
        /// A created order of two flat whites (4.50 each at location 1) for the logged-in member.
        /// </summary>
        public async Task<ApiService.DTO.OnlineOrder.OnlineOrderBusinessModel> CreateOrderAsync(int quantity = 2)
        {
            var result = await Orders.CreateOnlineOrderAsync(new ApiService.DTO.OnlineOrder.OnlineOrderBusinessModel
            {
                PickupLocation = 1,
                PickUpDate = DateTime.Now.AddHours(1),
                OrderTypeId = 1,
                Items = new[] { new ApiService.DTO.OnlineOrder.OnlineOrderItemModel { PLU = 1001, Quantity = quantity } },
            });
            Assert.True(result.IsSuccess, result.ResponseCode.ToString());
            return result.Response;
        }
    }
}
