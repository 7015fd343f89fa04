/*
 * A single asynchronous handler with no arguments; callers get back only a Task to await.
 */
using System.Threading.Tasks;

namespace ApiService.Core.Interfaces
{
    public interface ICertificateErrorHandler
    {
        Task HandleAsync();
    }
}
