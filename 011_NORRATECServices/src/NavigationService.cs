/*
 * Drives the Xamarin.Forms navigation stack held in Application.Current.MainPage and ties each
 * page to its view model. An InitializeNavigation overload must run first, while MainPage is still
 * null, and must be given a NavigationPage, because every later call reads the stack through
 * GetNavigationPage and throws otherwise. Pushes and single back steps go through a one-slot
 * semaphore, so only one of them runs at a time, and each is recorded as a push or pop of the page
 * type on the navigation flow subject. Pages that leave the stack have their view models cancelled
 * and, if disposable, disposed.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Subjects;
using NORRATEC.Mvvm.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public partial class NavigationService : INavigationService
    {
        private readonly IViewModelService _viewModelService;
        private readonly AsyncHelper _asyncHelper;
        private readonly INorratecServiceProvider _serviceProvider;
        /// <summary>
        /// Count 1 admits one holder at a time; only pushes and InternalGoBackAsync take it, while
        /// GoBackToRootAsync, ClearStack and the removal loop in GoBackToSpecifiedPageAsync change
        /// the stack without it.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;
        private readonly NavigationFlowSubject _navigationFlowSubject;

        public NavigationService(IViewModelService viewModelService,
                                 AsyncHelper asyncHelper,
                                 INorratecServiceProvider serviceProvider,
                                 NavigationFlowSubject navigationFlowSubject)
        {
            _viewModelService = viewModelService;
            _asyncHelper = asyncHelper;
            _serviceProvider = serviceProvider;

            _navigationFlowSubject = navigationFlowSubject;

            _semaphore = new SemaphoreSlim(1, 1);
        }

        /// <summary>
        /// Throws if a main page already exists; the view model is initialized only when it
        /// implements IInitialize, before the page becomes MainPage, and nothing is recorded on the
        /// flow subject.
        /// </summary>
        public void InitializeNavigation<TPage, TViewModel>(TPage page)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            CheckIfNavigationWasInitialized();

            if (page.ViewModel is IInitialize initializeViewModel)
            {
                _viewModelService.InitializeViewModel(initializeViewModel);
            }

            Application.Current.MainPage = page;
        }

        /// <summary>
        /// Unlike the overload above, the view model is always initialized, with the given
        /// parameter, since the constraint guarantees IInitializeWith&lt;TParam&gt;.
        /// </summary>
        public void InitializeNavigation<TPage, TViewModel, TParam>(TPage page, TParam initializeParameter)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            CheckIfNavigationWasInitialized();

            _viewModelService.InitializeViewModel(page.ViewModel, initializeParameter);

            Application.Current.MainPage = page;
        }

        public async Task NavigateByPageAsync<TPage, TViewModel>()
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            await InternalNavigationByPageAsync<TPage, TViewModel>();
        }

        public async Task NavigateByPageAsync<TPage, TViewModel, TParam>(TParam initializeParameter)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            await InternalNavigationByPageAsync<TPage, TViewModel, TParam>(initializeParameter);
        }

        public async Task GoBackAsync()
        {
            await InternalGoBackAsync();
        }

        /// <summary>
        /// FindIndex takes the first match, the one nearest the root. Example: stack [A, B, C, D]
        /// with B as target gives index 1; the loop removes only C (i = 2, stopping before 3), then
        /// the back step pops D so B becomes current and gets the back-navigation callback. With no
        /// match, a new TPage is pushed instead.
        /// </summary>
        public async Task GoBackToSpecifiedPageAsync<TPage, TViewModel>()
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            // ToList takes a snapshot, so the indexes stay valid while pages are removed from the
            // live stack.
            var navigationStack = GetNavigationPage().Navigation.NavigationStack.ToList();
            var indexOfPage = navigationStack.FindIndex(x => x is TPage);

            if (indexOfPage >= 0)
            {
                for (int i = indexOfPage + 1; i < navigationStack.Count - 1; i++)
                {
                    // Indexes the snapshot, which removals from the live stack leave in place.
                    var page = navigationStack[i];
                    Application.Current.MainPage.Navigation.RemovePage(page);
                    DisposePageViewModel(page);
                }
                // With the target on top there is nothing to go back from, so it stays.
                if (indexOfPage < navigationStack.Count - 1)
                {
                    await InternalGoBackAsync();
                }
            }
            else
            {
                await InternalNavigationByPageAsync<TPage, TViewModel>();
            }
        }

        public async Task GoBackToRootAsync()
        {
            // Pops without the semaphore or flow logging; the view models of the popped pages are
            // cancelled and disposed afterwards.
            var poppedPages = GetNavigationPage().Navigation.NavigationStack.Skip(1).ToList();
            await GetNavigationPage().Navigation.PopToRootAsync();
            poppedPages.ForEach(DisposePageViewModel);
        }

        /// <summary>
        /// Leaves only the current page; removed pages are not recorded on the flow subject, and
        /// their view models are cancelled and disposed one by one.
        /// </summary>
        public void ClearStack()
        {
            var navigationPage = GetNavigationPage();
            var pagesToDelete = navigationPage.Navigation.NavigationStack.ToList()
                                              .Where(page => page != navigationPage.CurrentPage);
            foreach (var page in pagesToDelete)
            {
                navigationPage.Navigation.RemovePage(page);
                DisposePageViewModel(page);
            }
        }

        /// <summary>
        /// GetNavigationPage runs before the wait, so a missing navigation stack throws without
        /// taking the semaphore.
        /// </summary>
        private async Task InternalGoBackAsync()
        {
            var navigationPage = GetNavigationPage();

            await _semaphore.WaitAsync();
            try
            {
                // With only the root page on the stack nothing is popped, so nothing is logged or
                // disposed either.
                if (navigationPage.Navigation.NavigationStack.Count < 2)
                {
                    return;
                }

                // Captured before the pop, because CurrentPage then refers to the page underneath.
                var poppedPage = navigationPage.CurrentPage;

                await PopPageAsync();

                // The new top page gets its bar color and back-navigation callback before the
                // popped page's view model is disposed.
                if (navigationPage.CurrentPage is INorratecPage<IViewModelBase> norratecPageInStack)
                {
                    AfterBackNavigationAction(norratecPageInStack);
                }

                DisposePageViewModel(poppedPage);
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        private async Task InternalNavigationByPageAsync<TPage, TViewModel>()
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            await CreateAndPushPageAsync<TPage>(InitializeAndPushPageAsync<TPage, TViewModel>);
        }

        private async Task InternalNavigationByPageAsync<TPage, TViewModel, TParam>(TParam initializeParameter)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            await CreateAndPushPageAsync<TPage>(page => InitializeAndPushPageAsync<TPage, TViewModel, TParam>(page, initializeParameter));
        }

        /// <summary>
        /// The discarded call fails fast with a missing navigation stack before waiting on the
        /// semaphore or resolving a page.
        /// </summary>
        private async Task CreateAndPushPageAsync<TPage>(Func<TPage, Task> navigationFunc) where TPage : Page
        {
            _ = GetNavigationPage();

            await _semaphore.WaitAsync();
            try
            {
                // Each push resolves a page instance from the service provider inside the lock;
                // navigationFunc then initializes and pushes it.
                var page = await _serviceProvider.ResolveServiceAsync<TPage>();
                await navigationFunc(page);
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        /// <summary>
        /// The view model is initialized before the push, so it is ready when the page appears;
        /// AfterNavigationAction runs only once the push has completed.
        /// </summary>
        private async Task InitializeAndPushPageAsync<TPage, TViewModel>(TPage page)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            if (page.ViewModel is IInitialize initializeViewModel)
            {
                _viewModelService.InitializeViewModel(initializeViewModel);
            }

            await PushPageAsync<TPage>(page);
            AfterNavigationAction<TPage, TViewModel>(page);
        }

        private async Task InitializeAndPushPageAsync<TPage, TViewModel, TParam>(TPage page, TParam initializeParameter)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            _viewModelService.InitializeViewModel(page.ViewModel, initializeParameter);
            await PushPageAsync<TPage>(page);
            AfterNavigationAction<TPage, TViewModel>(page);
        }

        private void AfterBackNavigationAction(INorratecPage<IViewModelBase> page)
        {
            GetNavigationPage().BarTextColor = page.BarTextColor;
            // Not awaited, so InternalGoBackAsync can release the semaphore while
            // OnBackNavigatedAsync is still running; its continuation is set to resume on the UI
            // thread.
            _asyncHelper.FireTaskAndForget(page.ViewModel.OnBackNavigatedAsync, AsyncMode.ContinueOnUiThread);
        }

        private async Task PushPageAsync<TPage>(TPage page) where TPage : Page
        {
            var navigationPage = GetNavigationPage();
            // The page type is recorded before PushAsync is awaited.
            _navigationFlowSubject.Push(page.GetType());
            await navigationPage.PushAsync(page);
        }

        private async Task PopPageAsync()
        {
            var navigationPage = GetNavigationPage();

            // The last stack entry is the top page, so its type is the one reported as popped,
            // before PopAsync removes it.
            _navigationFlowSubject.Pop(navigationPage.Navigation.NavigationStack[navigationPage.Navigation.NavigationStack.Count - 1].GetType());
            await navigationPage.PopAsync();
        }

        private static NavigationPage GetNavigationPage()
        {
            var navigationPage = Application.Current.MainPage as NavigationPage;

            if (navigationPage is null)
            {
                // Also raised when MainPage is set but is a plain page rather than a
                // NavigationPage.
                throw new Exception("Please initialize the application navigation stack before navigation");
            }

            return navigationPage;
        }

        private static void DisposePageViewModel(Page page)
        {
            if (page is INorratecPage<IViewModelBase> norratecPage)
            {
                // Cancels pending view model work before disposal; only pages implementing
                // INorratecPage<IViewModelBase> are handled, others are left alone.
                norratecPage.ViewModel.Cancel();

                if (norratecPage.ViewModel is IDisposable disposable)
                {
                    disposable.Dispose();
                }
            }
        }

        /// <summary>
        /// Any existing main page counts as initialized, so each InitializeNavigation overload
        /// succeeds only while MainPage is null.
        /// </summary>
        private static void CheckIfNavigationWasInitialized()
        {
            if (!(Application.Current.MainPage is null))
            {
                throw new Exception("Navigation was already initialized");
            }
        }
    }
}
