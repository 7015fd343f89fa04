/*
 * Settable API auth data and URL, plus two read-only certificate key strings: a primary and a
 * fallback.
 */
using ApiService.Core.DTO;

namespace ApiService.Core.Interfaces
{
    public interface ICurrentContext
    {
        ApiAuthModel ApiAuth { get; set; }
        string ApiUrl { get; set; }
        string AllowedApiHttpsCertificateKey { get; }
        string FallbackAllowedApiHttpsCertificateKey { get; }
    }
}
