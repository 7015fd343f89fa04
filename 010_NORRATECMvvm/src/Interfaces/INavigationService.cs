using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface INavigationService
    {
        /// <summary>
        /// Sets the first page as the main page and starts its view model; allowed once.
        /// </summary>
        void InitializeNavigation<TPage, TViewModel>(TPage page)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase;

        void InitializeNavigation<TPage, TViewModel, TParam>(TPage page, TParam initializeParameter)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>;

        /// <summary>
        /// Resolves the page with its view model and pushes it.
        /// </summary>
        Task NavigateByPageAsync<TPage, TViewModel>()
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase;

        Task NavigateByPageAsync<TPage, TViewModel, TParam>(TParam initializeParameter)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>;

        Task GoBackAsync();

        /// <summary>
        /// Goes back to the page of type TPage, or pushes a new one when none is on the stack.
        /// </summary>
        Task GoBackToSpecifiedPageAsync<TPage, TViewModel>()
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase;

        /// <summary>
        /// Returns to the first page on the stack.
        /// </summary>
        Task GoBackToRootAsync();

        /// <summary>
        /// Removes every page but the current one.
        /// </summary>
        void ClearStack();
    }
}
