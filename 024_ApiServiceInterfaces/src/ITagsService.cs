using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.Tags;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>TagsService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface ITagsService
    {
        GetRequestInfo<TagListModel> GetTagsUsedWithLocationsRequestInfo();

        Task<ServiceResult<TagListModel>> GetTagsUsedWithLocationsAsync(CancellationToken cancellationToken);
    }
}
