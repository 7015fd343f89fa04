/*
 * Reports the installed and latest store versions and whether the latest is used, holds a settable
 * store country code, and opens the store.
 */
using System.Threading.Tasks;

namespace NORRATEC.Interfaces
{
    public interface IPlatformLatestVersion
    {
        string InstalledVersion { get; }
        string StoreCountryIso2Code { get; set; }
        Task<bool> IsUsingLatestVersionAsync();
        Task<string> GetLatestStoreVersionAsync();
        Task OpenStoreAsync();
    }
}
