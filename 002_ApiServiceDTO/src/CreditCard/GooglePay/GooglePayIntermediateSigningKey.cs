/*
 * Newtonsoft JSON shape of a Google Pay intermediate signing key; the JsonProperty attributes bind
 * the wire names signedKey and signatures.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ApiService.DTO.CreditCard.GooglePay
{
    public class GooglePayIntermediateSigningKey
    {
        [JsonProperty("signedKey")]
        public string SignedKey { get; set; }

        [JsonProperty("signatures")]
        public IEnumerable<string> Signatures { get; set; }
    }
}
