using System.Net.Http;
using Flurl;

namespace ApiService.Core.Models
{
    /// <summary>
    /// The data, when given, is sent as the JSON body.
    /// </summary>
    public class PostRequestInfo<T> : RequestInfoBase<T>
    {
        public PostRequestInfo(Url url, object data = null)
            : base(HttpMethod.Post, url, data)
        {
        }
    }
}
