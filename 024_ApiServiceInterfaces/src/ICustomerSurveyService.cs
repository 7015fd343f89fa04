/*
 * Lists customer surveys as a paged list and posts one survey response, each as a request-info
 * builder with a matching Async call; the listing can be cancelled through its token, but the send
 * cannot.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Models;
using ApiService.DTO.CustomerSurvey;

namespace ApiService.Interfaces
{
    /// <summary>
    /// Requests of <c>CustomerSurveyService</c>: each Get...RequestInfo builds a request, each ...Async runs one.
    /// </summary>
    public interface ICustomerSurveyService
    {
        GetRequestInfo<PaginatedList<CustomerSurveyModel>> GetCustomerSurveysRequestInfo();

        PostRequestInfo<CustomerSurveyResponseModel> GetSendCustomerSurveyResponseRequestInfo(CustomerSurveyResponseInputModel customerSurveyResponseInputModel);

        Task<ServiceResult<PaginatedList<CustomerSurveyModel>>> GetCustomerSurveysAsync(CancellationToken cancellationToken);

        /// <summary>
        /// Answers with a CustomerSurveyResponseModel, the same type the builder above declares.
        /// </summary>
        Task<ServiceResult<CustomerSurveyResponseModel>> SendCustomerSurveyResponseAsync(CustomerSurveyResponseInputModel customerSurveyResponseInputModel);
    }
}
