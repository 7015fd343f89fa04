using System.Threading.Tasks;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    /// <summary>
    /// Shows the prompts the services need from the app's UI, over the current main page.
    /// </summary>
    public class UIInjectionService : IUIInjectionService
    {
        private readonly INorratecDispatcher _dispatcher;

        public UIInjectionService(INorratecDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        /// <summary>
        /// Asks on the main thread for the required update; true when the user picks Update.
        /// </summary>
        public Task<bool> ShowAppUpdatePopupAsync()
        {
            return _dispatcher.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(
                "Update required",
                "A new version of the app is available. Please update to continue.",
                "Update",
                "Later"));
        }
    }
}
