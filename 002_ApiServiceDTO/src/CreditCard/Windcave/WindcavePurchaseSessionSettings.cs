namespace ApiService.DTO.CreditCard.Windcave
{
    /// <summary>
    /// AjaxPostUrl is where the card details of the session are posted.
    /// </summary>
    public class WindcavePurchaseSessionSettings
    {
        public string AjaxPostUrl { get; set; }
    }
}
