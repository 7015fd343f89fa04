using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.Tags;
using ApiService.Interfaces;
using Flurl;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;

namespace ApiService.Services
{
    /// <see cref="ITagsService"/>
    public class TagsService : ApiServiceBase, ITagsService
    {
        /// <inheritdoc cref="ApiServiceBase(IRequestHandler)" />
        public TagsService(IRequestHandler requestHandler) : base(requestHandler) { }

        /// <inheritdoc cref="ITagsService.GetTagsUsedWithLocationsRequestInfo()" />
        public GetRequestInfo<TagListModel> GetTagsUsedWithLocationsRequestInfo() =>
           new GetRequestInfo<TagListModel>(
               BaseUrl.AppendPathSegments("tags", "Locations"));

        /// <inheritdoc cref="ITagsService.GetTagsUsedWithLocationsAsync(CancellationToken)" />
        public async Task<ServiceResult<TagListModel>> GetTagsUsedWithLocationsAsync(CancellationToken cancellationToken) =>
           await _requestHandler.ExecuteAsync(GetTagsUsedWithLocationsRequestInfo(), cancellationToken);
    }
}
