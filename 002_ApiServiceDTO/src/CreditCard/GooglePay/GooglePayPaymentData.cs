using Newtonsoft.Json;

namespace ApiService.DTO.CreditCard.GooglePay
{
    /// <summary>
    /// The tokenization data of a Google Pay payment; the JSON names are those Google Pay writes.
    /// </summary>
    public class GooglePayPaymentData
    {
        [JsonProperty("signature")]
        public string Signature { get; set; }

        [JsonProperty("intermediateSigningKey")]
        public GooglePayIntermediateSigningKey IntermediateSigningKey { get; set; }

        [JsonProperty("protocolVersion")]
        public string ProtocolVersion { get; set; }

        [JsonProperty("signedMessage")]
        public string SignedMessage { get; set; }
    }
}
