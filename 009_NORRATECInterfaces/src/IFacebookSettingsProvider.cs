/*
 * Fetches FacebookSettings asynchronously; the fetch can be cancelled through the passed
 * CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Interfaces
{
    public interface IFacebookSettingsProvider
    {
        Task<FacebookSettings> GetSettingsAsync(CancellationToken cancellationToken);
    }
}
