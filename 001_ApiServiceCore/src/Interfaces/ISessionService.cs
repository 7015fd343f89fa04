/*
 * Provides session hooks: refreshing the auth token with a success flag, and handling a failed
 * refresh under a cancellation token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ApiService.Core.Interfaces
{
	public interface ISessionService
	{
        Task<bool> HandleAuthTokenRefreshAsync();

        Task HandleRefreshAuthorizationFailedAsync(CancellationToken cancellationToken);
    }
}
