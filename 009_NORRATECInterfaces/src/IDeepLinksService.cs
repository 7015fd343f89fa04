/*
 * Opens deep links; one overload takes a fallback link, the other returns a bool.
 */
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface IDeepLinksService
    {
        Task OpenAsync(string deepLink, string fallbackLink);
        Task<bool> OpenAsync(string deepLink);
    }
}
