using System.Threading.Tasks;
using NORRATEC.Mvvm.Enums;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface INavigationService
    {
        /// <summary>
        /// Transitions default to Default going forward and Previous going back.
        /// </summary>
        Task NavigateByPageAsync<TPage>(object parameter, TransitionType transitionType = TransitionType.Default)
            where TPage : Page;

        Task NavigateByPageAsync<TPage>(TransitionType transitionType = TransitionType.Default)
            where TPage : Page;

        /// <summary>
        /// Navigates to a page instance already built, rather than one built from a type.
        /// </summary>
        Task NavigateByPageAsync(Page page, object parameter, TransitionType transitionType = TransitionType.Default);

        Task GoBackAsync(object parameter = null, TransitionType transitionType = TransitionType.Previous);

        Task GoBackToSpecifiedPageAsync<TPage>(object parameter, TransitionType transitionType = TransitionType.Previous)
            where TPage : Page;

        /// <summary>
        /// Returns to the first page on the stack.
        /// </summary>
        Task GoBackToRootAsync();

        void ClearStack();
    }
}
