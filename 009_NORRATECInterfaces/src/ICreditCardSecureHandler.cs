/*
 * Handles a credit-card URL asynchronously, cancellable through a CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface ICreditCardSecureHandler
    {
        Task HandleAsync(string url, CancellationToken cancellationToken);
    }
}
