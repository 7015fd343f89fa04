/*
 * Declares device-level operations that shared code reaches through a per-platform implementation
 * fetched from Xamarin.Forms DependencyService.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Framework.Forms.Interfaces
{
    public interface IDeviceSpecificService
    {
        Thickness GetSafeAreaInsets();
        double GetTabBarHeight();
        Task<bool> NotificationsEnabledAsync();
        void ClearWebViewCache();
        void MinimizeApp();
    }
}
