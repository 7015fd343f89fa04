/*
 * Describes HTTP calls in two forms: raw verb methods that take a Flurl Url and an optional body,
 * and ExecuteAsync overloads that take typed request info objects. Only the GET forms accept a
 * cancellation token. Every method returns a ServiceResult whose response may be null.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using Flurl;

namespace ApiService.Core.Interfaces
{
    /// <summary>
    /// Wrapper for making API calls.
    /// </summary>
    public interface IRequestHandler
    {
        Task<ServiceResult<T?>> GetAsync<T>(Url query, CancellationToken cancellationToken);

        Task<ServiceResult<T?>> PostAsync<T>(Url query, object? postData = null);

        Task<ServiceResult<T?>> PutAsync<T>(Url query, object? postData = null);

        Task<ServiceResult<T?>> DeleteAsync<T>(Url query, object? postData = null);

        Task<ServiceResult<TResult?>> ExecuteAsync<TResult>(GetRequestInfo<TResult> requestInfo, CancellationToken cancellationToken);

        Task<ServiceResult<TResult?>> ExecuteAsync<TResult>(PostRequestInfo<TResult> requestInfo);

        Task<ServiceResult<TResult?>> ExecuteAsync<TResult>(PutRequestInfo<TResult> requestInfo);

        Task<ServiceResult<TResult?>> ExecuteAsync<TResult>(DeleteRequestInfo<TResult> requestInfo);
    }
}
