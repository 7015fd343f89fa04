using NORRATEC.Extensions.Enums;
using NORRATEC.Mvvm.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public partial class NavigationService
    {
        /// <summary>
        /// The pushed page sets the bar colour, then its view model is told it was navigated to;
        /// like the back-navigation callback, that handler is not awaited.
        /// </summary>
        private void AfterNavigationAction<TPage, TViewModel>(TPage page)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            GetNavigationPage().BarTextColor = page.BarTextColor;
            _asyncHelper.FireTaskAndForget(page.ViewModel.OnNavigatedAsync, AsyncMode.ContinueOnUiThread);
        }
    }
}
