/*
 * One survey question; ResponseType is an enum, and ResponseOptions holds the offered choices and
 * stays null unless set.
 */
using System.Collections.Generic;
using ApiService.DTO.Enums;

namespace ApiService.DTO.CustomerSurvey
{
    public class CustomerSurveyQuestionModel
    {
        public int Id { get; set; }

        public string Question { get; set; }

        public CustomerSurveyResponseType ResponseType { get; set; }

        public IEnumerable<CustomerSurveyResponseOptionModel> ResponseOptions { get; set; }
    }
}
