using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Flurl;
using Newtonsoft.Json;

namespace ApiService.Core.Models
{
    /// <summary>
    /// Describes one request: verb, URL and the body serialized once, so the bytes sent are the
    /// bytes signed. T is the type the response is read into.
    /// </summary>
    public abstract class RequestInfoBase<T>
    {
        public HttpMethod Method { get; }
        public Url Url { get; }
        public string SerializedData { get; }

        /// <summary>
        /// Equal verb, URL and body give an equal hash, so such requests share one semaphore.
        /// </summary>
        public string Hash { get; }

        protected RequestInfoBase(HttpMethod method, Url url, object data = null)
        {
            Method = method;
            Url = url;
            SerializedData = data == null ? string.Empty : JsonConvert.SerializeObject(data);

            using (var sha256 = SHA256.Create())
            {
                var bytes = Encoding.UTF8.GetBytes(string.Join("\n", method.Method, url.ToString(), SerializedData));
                Hash = Convert.ToBase64String(sha256.ComputeHash(bytes));
            }
        }
    }
}
