/*
 * Reads and updates a member's nutritional preferences. BaseUrl is overridden to append members
 * and my, so both builders only add nutritionalPreferences. The read sends a GET, and the update
 * sends a POST with the update model as its body, both to the same path. The async methods run
 * these requests through the shared handler, and only the read takes a cancellation token.
 */
using ApiService.Common.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Models;
using ApiService.Core.Services;
using ApiService.DTO.NutritionalPreferences;
using ApiService.Interfaces;
using Flurl;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
namespace ApiService.Services
{
    public class NutritionalPreferencesService : ApiServiceBase, INutritionalPreferencesService
    {
        private const string Members = "members";
        private const string My = "my";

        /// <summary>
        /// Every request from this service inherits this prefix, giving for example
        /// members/my/nutritionalPreferences under the base URL. A new builder here needs only its
        /// own trailing segments.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegments(Members, My);

        public NutritionalPreferencesService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        public GetRequestInfo<IEnumerable<MemberNutritionalPreference>> GetNutritionalPreferencesRequestInfo()
        {
            var query = BaseUrl.AppendPathSegments("nutritionalPreferences");

            return new GetRequestInfo<IEnumerable<MemberNutritionalPreference>>(query);
        }

        public PostRequestInfo<bool> GetUpdateNutritionalPreferencesRequestInfo(MemberNutritionalPreferencesUpdateModel memberNutritionalPreferencesUpdateModel)
        {
            var query = BaseUrl.AppendPathSegments("nutritionalPreferences");

            // The update uses POST on the same path where the read uses GET, so the HTTP verb
            // alone tells the two requests apart.
            return new PostRequestInfo<bool>(query, memberNutritionalPreferencesUpdateModel);
        }

        public async Task<ServiceResult<IEnumerable<MemberNutritionalPreference>>> GetNutritionalPreferencesAsync(CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetNutritionalPreferencesRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<bool>> UpdateNutritionalPreferencesAsync(MemberNutritionalPreferencesUpdateModel memberNutritionalPreferencesUpdateModel)
        {
            return await _requestHandler.ExecuteAsync(GetUpdateNutritionalPreferencesRequestInfo(memberNutritionalPreferencesUpdateModel));
        }
    }
}
