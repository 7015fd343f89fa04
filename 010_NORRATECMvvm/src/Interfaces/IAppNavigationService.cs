/*
 * Navigation contract keyed by page type: push a page with an optional parameter and transition,
 * go back or back to a given page type, clear the stack, and sign out.
 */
using System.Threading.Tasks;
using NORRATEC.Mvvm.Enums;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IAppNavigationService
    {
        Task NavigateByPageAsync<TPage>()
            where TPage : Page;

        Task NavigateByPageAsync<TPage>(object parameter)
            where TPage : Page;

        Task NavigateByPageAsync<TPage>(object parameter, TransitionType transitionType)
            where TPage : Page;

        /// <summary>
        /// With no arguments, goes back with no parameter and the Previous transition.
        /// </summary>
        Task GoBackAsync(object parameter = null, TransitionType transitionType = TransitionType.Previous);

        Task GoBackToSpecifiedPageAsync<TPage>(object parameter, TransitionType transitionType = TransitionType.Previous)
            where TPage : Page;

        void ClearStack();
        Task SignOutAsync();
    }
}
