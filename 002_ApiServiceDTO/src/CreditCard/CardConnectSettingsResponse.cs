namespace ApiService.DTO.CreditCard
{
    /// <summary>
    /// ApiUrl is the CardConnect tokenizer base address for the location.
    /// </summary>
    public class CardConnectSettingsResponse
    {
        public string ApiUrl { get; set; }
    }
}
