/*
 * Shows and closes a modal dialog page on top of the app's NavigationPage. Both public show
 * methods lead to one private method that takes a page factory. The generic overload builds the
 * page from its type, and the other wraps an existing instance. The shown page is kept in
 * _currentDialogPage, which CloseDialogAsync needs before it pops the modal and clears the field,
 * so every close must follow a show. Each public method logs an exception and then rethrows it.
 */
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public class DialogService : PopupService, IDialogPopupService
    {
        #region Private Fields

        /// <summary>
        /// Holds only one page: a second show overwrites it, and CloseDialogAsync throws while it
        /// is null.
        /// </summary>
        private Page _currentDialogPage;

        #endregion

        #region Constructor

        public DialogService(ILogger logger) : base(logger)
        {

        }

        #endregion

        #region IDialogService implementation

        public async Task ShowDialogAsync<TPage>(object parameter = null) where TPage : Page
        {
            // Logging here and rethrowing keeps the failure visible to callers while it is still
            // recorded.
            try
            {
                await InternalShowDialogAsync(typeof(TPage), parameter);
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
        }

        public async Task ShowDialogAsync(Page page)
        {
            try
            {
                // Wrapping the instance in a lambda lets it share the factory path; no initialize
                // parameter reaches OnNavigated.
                await InternalShowDialogAsync(() => page, null);
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
        }

        public async Task CloseDialogAsync()
        {
            try
            {
                if (_currentDialogPage == null)
                    throw new Exception("Dialog page not found");

                var mainPage = Application.Current.MainPage as NavigationPage;

                if (mainPage == null)
                    throw new Exception("Cannot use dialog service. Please init application navigation stack first!");

                await mainPage.CurrentPage.Navigation.PopModalAsync(true);
                // Cleared only after the pop completes, so if PopModalAsync throws, the field
                // still holds the page.
                _currentDialogPage = null;
            }
            catch (Exception ex)
            {
                _logger.Log(ex);
                throw;
            }
        }

        #endregion

        #region Private methods

        private async Task InternalShowDialogAsync(Type pageType, object initializeParameter)
        {
            // Activator.CreateInstance needs the page type to have a public parameterless
            // constructor.
            await InternalShowDialogAsync(() => Activator.CreateInstance(pageType) as Page, initializeParameter);
        }

        private async Task InternalShowDialogAsync(Func<Page> dialogFactory, object initializeParameter)
        {
            var mainPage = Application.Current.MainPage as NavigationPage;

            if (mainPage == null)
                throw new Exception("Cannot create dialog page. Please init application navigation stack first!");

            var dialogPage = dialogFactory();
            // Stored before navigation, because the push delegate below reads this field rather
            // than the local.
            _currentDialogPage = dialogPage;

            // The modal push is handed to the base class helper as a delegate, with a callback
            // that passes the same parameter to the view model's OnNavigated.
            await InitializePageViewModelWhileNavigatingAsync(initializeParameter, dialogPage, () => mainPage.CurrentPage.Navigation.PushModalAsync(_currentDialogPage, true), 
                viewModel => 
                {
                    viewModel.OnNavigated(initializeParameter);
                });
        }

        #endregion
    }
}
