/*
 * Facebook sign-in. CanSignInAsync and SignInAsync are cancellable and asynchronous, and
 * SignInAsync returns a FacebookLoginResult; IsSignedIn and SignOut run synchronously.
 */
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces
{
    public interface IFacebookLoginService
    {
        Task<bool> CanSignInAsync(CancellationToken cancellationToken);
        Task<FacebookLoginResult> SignInAsync(CancellationToken cancellationToken);
        bool IsSignedIn();
        void SignOut();
    }
}
