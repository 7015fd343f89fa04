using System.Threading.Tasks;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// A page's view model as the navigation services see it: told when its page is shown or
    /// returned to, and cancelled when the page leaves the stack.
    /// </summary>
    public interface IViewModelBase
    {
        /// <summary>
        /// Called after the page has been pushed.
        /// </summary>
        Task OnNavigatedAsync();

        /// <summary>
        /// Called when the page is on top again after the page above it was popped.
        /// </summary>
        Task OnBackNavigatedAsync();

        /// <summary>
        /// Cancels the view model's pending work; called before it is disposed.
        /// </summary>
        void Cancel();
    }
}
