/*
 * Mobile number, its country id and the temporary code to validate.
 */
namespace ApiService.DTO.Auth
{
    public class PhoneTemporaryCodeValidationRequest
    {
        public string MobilePhone { get; set; }

        public int MobilePhoneCountryId { get; set; }

        public string Code { get; set; }
    }
}
