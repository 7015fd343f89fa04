/*
 * Asynchronous error sink that takes either structured ErrorData or a JWT session message.
 */
using ApiService.Core.DTO;
using System.Threading.Tasks;

namespace ApiService.Core.Interfaces
{
    public interface IErrorHandler
    {
        Task HandleError(ErrorData errorData);
        Task HandleJwtSessionError(string message);
    }
}
