/*
 * Shows a dialog from a page type with an optional parameter, or from a built page, and closes it.
 */
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IDialogService
    {
        Task ShowDialogAsync<TPage>(object parameter = null)
            where TPage : Page;

        Task ShowDialogAsync(Page page);

        Task CloseDialogAsync();
    }
}
