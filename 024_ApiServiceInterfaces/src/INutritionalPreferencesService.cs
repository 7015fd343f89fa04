/*
 * Two calls on nutritional preferences: a GET that yields a list of MemberNutritionalPreference
 * and a POST that takes a MemberNutritionalPreferencesUpdateModel and yields bool. Both results
 * come wrapped in ServiceResult. Only the read takes a CancellationToken, so a caller cannot
 * cancel an update.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.Models;
using ApiService.DTO.NutritionalPreferences;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>NutritionalPreferencesService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface INutritionalPreferencesService
    {
        GetRequestInfo<IEnumerable<MemberNutritionalPreference>> GetNutritionalPreferencesRequestInfo();

        PostRequestInfo<bool> GetUpdateNutritionalPreferencesRequestInfo(MemberNutritionalPreferencesUpdateModel memberNutritionalPreferencesUpdateModel);

        Task<ServiceResult<IEnumerable<MemberNutritionalPreference>>> GetNutritionalPreferencesAsync(CancellationToken cancellationToken);

        Task<ServiceResult<bool>> UpdateNutritionalPreferencesAsync(MemberNutritionalPreferencesUpdateModel memberNutritionalPreferencesUpdateModel);
    }
}
