/*
 * Calls a URL given as a string with explicit authentication. GetAsync reads, and SendAsync posts,
 * puts or deletes a data object according to the send action type. Result types are restricted to
 * classes.
 */
using ApiService.Core.Enums;
using System.Threading.Tasks;
using ApiService.Common.DTO;

namespace ApiService.Core.Interfaces
{
    public interface IServiceCaller
    {
        Task<ServiceResult<T?>> GetAsync<T>(string url, IServiceAuthentication serviceAuthentication) where T : class;
        Task<ServiceResult<T?>> SendAsync<T>(string url, IServiceAuthentication serviceAuthentication, SendActionType actionType, object data) where T : class;
    }
}
