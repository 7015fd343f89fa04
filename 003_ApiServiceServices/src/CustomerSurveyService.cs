/*
 * Lists customer surveys and posts a survey response. BaseUrl is overridden to end in
 * customerSurveys, so the list is a GET of that root itself and a response is a POST to its
 * surveyResponse child; both descriptors go straight to the shared request handler, with the
 * caller's cancellation token only for the list.
 */
using System.Threading;
using System.Threading.Tasks;
using ApiService.Common.DTO;
using ApiService.Core.DTO;
using ApiService.Core.Interfaces;
using ApiService.Core.Services;
using ApiService.DTO.CustomerSurvey;
using ApiService.Interfaces;
using Flurl;
using ApiService.Core.Models;

namespace ApiService.Services
{
    public class CustomerSurveyService : ApiServiceBase, ICustomerSurveyService
    {
        private const string CustomerSurveys = "customerSurveys";
        
        /// <summary>
        /// Re-evaluated on every read; false tells Flurl not to fully encode the segment.
        /// </summary>
        protected override Url BaseUrl => base.BaseUrl.AppendPathSegment(CustomerSurveys, false);
        
        public CustomerSurveyService(IRequestHandler requestHandler) : base(requestHandler)
        {
        }

        /// <summary>
        /// No segments or query parameters are added beyond the customerSurveys root.
        /// </summary>
        public GetRequestInfo<PaginatedList<CustomerSurveyModel>> GetCustomerSurveysRequestInfo()
        {
            return new GetRequestInfo<PaginatedList<CustomerSurveyModel>>(BaseUrl);
        }

        public PostRequestInfo<CustomerSurveyResponseModel> GetSendCustomerSurveyResponseRequestInfo(
            CustomerSurveyResponseInputModel customerSurveyResponseInputModel)
        {
            // Appends to the overridden root, giving BaseUrl/customerSurveys/surveyResponse.
            return new PostRequestInfo<CustomerSurveyResponseModel>(
                BaseUrl.AppendPathSegment("surveyResponse", false), customerSurveyResponseInputModel);
        }

        public async Task<ServiceResult<PaginatedList<CustomerSurveyModel>>> GetCustomerSurveysAsync(
            CancellationToken cancellationToken)
        {
            return await _requestHandler.ExecuteAsync(GetCustomerSurveysRequestInfo(), cancellationToken);
        }

        public async Task<ServiceResult<CustomerSurveyResponseModel>> SendCustomerSurveyResponseAsync(
            CustomerSurveyResponseInputModel customerSurveyResponseInputModel)
        {
            return await _requestHandler.ExecuteAsync(
                GetSendCustomerSurveyResponseRequestInfo(customerSurveyResponseInputModel));
        }
    }
}
