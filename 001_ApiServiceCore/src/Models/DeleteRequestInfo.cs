using System.Net.Http;
using Flurl;

namespace ApiService.Core.Models
{
    /// <summary>
    /// The data, when given, is sent as the JSON body.
    /// </summary>
    public class DeleteRequestInfo<T> : RequestInfoBase<T>
    {
        public DeleteRequestInfo(Url url, object data = null)
            : base(HttpMethod.Delete, url, data)
        {
        }
    }
}
