/*
 * Receives a transaction reply whose JSON "id" and "links" fields bind to Id and a sequence of
 * WindcaveLink entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave
{
    public class WindcaveTransactionResponse
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("links")]
        public IEnumerable<WindcaveLink> Links { get; set; }
    }
}
