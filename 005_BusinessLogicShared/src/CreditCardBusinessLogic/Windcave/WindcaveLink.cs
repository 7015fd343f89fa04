/*
 * Maps a JSON link object's "href" and "rel" fields onto Url and Rel for Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace BusinessLogic.Shared.CreditCardBusinessLogic.Windcave
{
    public class WindcaveLink
    {
        [JsonProperty("href")]
        public string Url { get; set; } 

        [JsonProperty("rel")]
        public string Rel { get; set; }
    }
}
