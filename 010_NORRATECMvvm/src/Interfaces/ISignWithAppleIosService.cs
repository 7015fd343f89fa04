using System.Threading.Tasks;
using NORRATEC.Mvvm.Enums;
using NORRATEC.Mvvm.Models;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Check IsAvailable before signing in, since the service may be missing at runtime.
    /// </summary>
    public interface ISignWithAppleIosService
    {
        /// <summary>
        /// Gets whether or not the Sign In With Apple service is available on the iOS version at runtime.
        /// </summary>
        bool IsAvailable { get; }

        /// <summary>
        /// Initiates a Sign In With Apple request to authenticate an existing account or create a new account.
        /// </summary>
        /// <returns>
        /// A task responsible for executing a Sign In With Apple request.
        /// Can result in an <see cref="AppleAccount"/> containing a unique ID on success
        /// or another successful response from an external authentication provider.
        /// </returns>
        Task<AppleAccount> SignWithAppleAsync();

        /// <summary>
        /// Gets the <see cref="SignWithAppleCredentialState"/> using the user id received from sign in with apple.
        /// </summary>
        /// <param name="userId">Unique user ID received from sign in with apple.</param>
        /// <returns>
        /// A task responsible for executing and get <see cref="SignWithAppleCredentialState"/>.
        /// </returns>
        Task<SignWithAppleCredentialState> GetCredentialStateAsync(string userId);
    }
}
