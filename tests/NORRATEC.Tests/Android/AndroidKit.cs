using System;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Gms.Wallet;
using ApiService.Core.Authentication;
using ApiService.Core.Interfaces;
using ApiService.DTO.Member;
using ApiService.DTO.OnlineOrder;
using ApiService.Interfaces;
using Firebase.Iid;
using NORRATEC.Android.Shared.Services;
using NORRATEC.Interfaces;
using NORRATEC.Start;
using NORRATEC.Tests.Start;
using Xamarin.Forms;

namespace NORRATEC.Tests.AndroidShared
{
    /// <summary>
    /// The app started as the Android host starts it (see AppStartTestBase), on a fresh phone:
    /// MainActivity created and resumed. The phone, the Firebase token, the Google Pay card and the
    /// answer at alerts are put back afterwards.
    /// </summary>
    public abstract class AndroidTestBase : AppStartTestBase, IDisposable
    {
        protected MainActivity Activity => (MainActivity)StartedActivity;

        /// <param name="setUpPhone">Changes to the fresh phone before the app starts.</param>
        protected MainActivity StartOnPhone(Action setUpPhone = null)
        {
            ResetPhone();
            setUpPhone?.Invoke();
            StartApp();
            // MainActivity's own store lookup again, over the double AppStartTestBase puts there.
            DependencyService.Register<IPlatformLatestVersion, LatestVersionService>();
            Host.CallActivityOnResume(Activity);
            return Activity;
        }

        /// <summary>
        /// Signs a member up through the app's services and keeps the tokens, as the app does.
        /// </summary>
        protected static async Task<long> SignUpAsync()
        {
            var email = $"m{Guid.NewGuid():N}@example.test";
            var signUp = await Resolve<IMemberService>().AddMemberAsync(new MemberSignUpRequestModel
            {
                EmailAddress = email,
                Name = "Grace",
                Surname = "Hopper",
                NewPassword = "Coffee123",
                MobilePhone = "04" + Math.Abs(email.GetHashCode() % 100000000).ToString("D8"),
                MobilePhoneCountryId = 13,
            });
            await Resolve<IAuthManager>().SaveAuthDataAsync(new AuthData(signUp.Response.AccessToken, signUp.Response.RefreshToken));
            return (await Resolve<IMemberService>().GetMemberByEmailAsync(email, CancellationToken.None)).Response.MemberId;
        }

        /// <summary>
        /// An order of two flat whites (9.00 at location 1) for the signed-up member.
        /// </summary>
        protected static async Task<long> CreateOrderAsync()
        {
            var order = await Resolve<IOnlineOrderService>().CreateOnlineOrderAsync(new OnlineOrderBusinessModel
            {
                PickupLocation = 1,
                PickUpDate = DateTime.Now.AddHours(1),
                OrderTypeId = 1,
                Items = new[] { new OnlineOrderItemModel { PLU = 1001, Quantity = 2 } },
            });
            return order.Response.Id;
        }

        void IDisposable.Dispose()
        {
            Dispose();
            ResetPhone();
        }

        private static void ResetPhone()
        {
            Instrumentation.ResetDevice();
            FirebaseInstanceId.SetToken(null);
            PaymentsClient.TestCardToken = null;
            Xamarin.Forms.Platform.Android.FormsAppCompatActivity.AlertAnswer = null;
        }
    }
}
