namespace ApiService.DTO.Auth
{
    /// <summary>
    /// Asks for a one-time code to be texted to the phone.
    /// </summary>
    public class PhoneTemporaryCodeRequest
    {
        public string MobilePhone { get; set; }

        public int MobilePhoneCountryId { get; set; }
    }
}
