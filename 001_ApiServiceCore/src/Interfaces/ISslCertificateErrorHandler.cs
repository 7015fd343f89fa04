/*
 * Reacts asynchronously to TLS failures; request handlers start it without waiting when
 * authentication fails.
 */
using System.Threading.Tasks;

namespace ApiService.Core.Interfaces
{
    public interface ISslCertificateErrorHandler
    {
        Task HandleAsync();
    }
}
