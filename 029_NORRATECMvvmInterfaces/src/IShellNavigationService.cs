using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Route-based navigation over the app's Shell.
    /// </summary>
    public interface IShellNavigationService
    {
        /// <summary>
        /// Sets the Shell as the main page; allowed once.
        /// </summary>
        void InitializeNavigation<TPage>(TPage page)
            where TPage : Page, new();

        /// <summary>
        /// Goes to the page's registered route, or to customRoute when one is given.
        /// </summary>
        Task NavigateToAsync<TPage, TViewModel, TParam>(TParam initializeParameter, string customRoute = null)
            where TPage : Page, INorratecShellPage<TViewModel>, new()
            where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>;

        Task NavigateToAsync<TPage, TViewModel>(string customRoute = null)
            where TPage : Page, INorratecShellPage<TViewModel>, new()
            where TViewModel : class, IShellViewModelBase;

        /// <summary>
        /// Goes back one page, or to customRoute when one is given.
        /// </summary>
        Task GoBackAsync(string customRoute = null);
    }
}
