/*
 * Returned by HandleRefreshTokenExpired; setting RetryRequest to true makes the base handler
 * repeat the original request once.
 */
namespace NORRATEC.Core.Handlers
{
    public class RefreshJwtTokenExpiredResult
    {
        public bool RetryRequest { get; set; }
    }
}
