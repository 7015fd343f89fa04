using System.Net.Http;
using Flurl;

namespace ApiService.Core.Models
{
    /// <summary>
    /// The data, when given, is sent as the JSON body.
    /// </summary>
    public class PutRequestInfo<T> : RequestInfoBase<T>
    {
        public PutRequestInfo(Url url, object data = null)
            : base(HttpMethod.Put, url, data)
        {
        }
    }
}
