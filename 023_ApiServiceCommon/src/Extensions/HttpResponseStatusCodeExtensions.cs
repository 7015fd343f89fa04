using ApiService.Common.Enums;

namespace ApiService.Common.Extensions
{
    public static class HttpResponseStatusCodeExtensions
    {
        /// <summary>
        /// Only 2xx codes count as valid; the sentinels below 100 never do.
        /// </summary>
        public static bool IsValidResponseCode(this HttpResponseStatusCode responseCode) =>
            (int)responseCode >= 200 && (int)responseCode <= 299;
    }
}
