using System.Net.Http;
using Flurl;

namespace ApiService.Core.Models
{
    /// <summary>
    /// A GET carries no body.
    /// </summary>
    public class GetRequestInfo<T> : RequestInfoBase<T>
    {
        public GetRequestInfo(Url url)
            : base(HttpMethod.Get, url)
        {
        }
    }
}
