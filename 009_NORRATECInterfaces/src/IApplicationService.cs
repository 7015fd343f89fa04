/*
 * Validates the app version against the store of a two-letter country code.
 */
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface IApplicationService
    {
        Task ValidateAppVersionAsync(string storeCountryIso2Code);
    }
}
