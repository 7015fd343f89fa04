using System;
using NORRATEC.Interfaces;
using Newtonsoft.Json;

namespace NORRATEC.Mvvm.Models
{
    /// <summary>
    /// The Facebook Graph API user fields, read from its JSON answer.
    /// </summary>
    public class FacebookUserModel : IFacebookUser
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("first_name")]
        public string Name { get; set; }

        [JsonProperty("last_name")]
        public string LastName { get; set; }

        [JsonProperty("gender")]
        public string Gender { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        /// <summary>
        /// Facebook sends it as MM/dd/yyyy, which Json.NET reads as a date.
        /// </summary>
        [JsonProperty("birthday")]
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// The access token the user was read with; not part of the Graph answer.
        /// </summary>
        [JsonIgnore]
        public string Token { get; set; }
    }
}
