/*
 * Drives Xamarin.Forms Shell navigation and initializes the view model of each page it opens.
 * InitializeNavigation sets the main page once. NavigateToAsync resolves the page's registered
 * route, then, under a single lock shared with GoBackAsync so navigations run one at a time,
 * subscribes to the view-model-created subject, navigates, and initializes the first view model
 * that subject publishes if it has the expected type. GoBackAsync pops a page and cancels and
 * disposes its view model.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Extensions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public class ShellNavigationService : IShellNavigationService
    {
        private readonly IViewModelService _viewModelService;
        private readonly IRouteService _routeService;
        /// <summary>
        /// One slot shared by every navigation and back step, so a second call waits until the
        /// current Shell transition finishes.
        /// </summary>
        private readonly SemaphoreSlim _semaphore;
        private readonly ShellViewModelCreatedSubject _shellViewModelCreatedSubject;

        public ShellNavigationService(
            IViewModelService viewModelService,
            IRouteService routeService,
            ShellViewModelCreatedSubject shellViewModelCreatedSubject)
        {
            _viewModelService = viewModelService;
            _routeService = routeService;
            _shellViewModelCreatedSubject = shellViewModelCreatedSubject;
            _semaphore = new SemaphoreSlim(1, 1);
        }

        public void InitializeNavigation<TPage>(TPage page)
            where TPage : Page, new()
        {
            // Throws if a main page already exists, so this must run once, before any other
            // navigation.
            CheckIfNavigationWasInitialized();

            Application.Current.MainPage = page;
        }

        public async Task NavigateToAsync<TPage, TViewModel, TParam>(
            TParam initializeParameter,
            string customRoute = null)
            where TPage : Page, INorratecShellPage<TViewModel>, new()
            where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
        {
            await InternalNavigateAsync<TPage, TViewModel, TParam>(initializeParameter, customRoute);
        }

        public async Task NavigateToAsync<TPage, TViewModel>(string customRoute = null)
            where TPage : Page, INorratecShellPage<TViewModel>, new()
            where TViewModel : class, IShellViewModelBase
        {
            await InternalNavigateAsync<TPage, TViewModel>(customRoute);
        }

        public async Task GoBackAsync(string customRoute = null)
        {
            await _semaphore.WaitAsync();

            try
            {
                var poppedPage = Shell.Current.CurrentPage;
                // An empty or null customRoute means .., which in Shell goes back one level.
                await Shell.Current.GoToAsync(string.IsNullOrEmpty(customRoute) ? ".." : customRoute, true);

                // The page is captured before navigating because afterwards the current page is
                // the destination; pages not matching this interface keep their view model
                // untouched.
                if (poppedPage is INorratecShellPage<IShellViewModelBase> norratecShellPage)
                {
                    norratecShellPage.ViewModel.Cancel();

                    if (norratecShellPage.ViewModel is IDisposable disposableViewModel)
                    {
                        disposableViewModel.Dispose();
                    }
                }
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        private async Task InternalNavigateAsync<TPage, TViewModel, TParam>(
            TParam initializeParameter,
            string customRoute = null)
            where TPage : Page, INorratecShellPage<TViewModel>
            where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
        {
            // The registered route is looked up, and may throw, even when a custom route is given,
            // and before the lock is taken, so a failed lookup never holds it.
            var pageRoute = GetPageRoute<TPage>();

            await _semaphore.WaitAsync();

            try
            {
                // A non-empty customRoute wins over the registered route.
                await InitializeAndNavigateAsync<TViewModel, TParam>(
                    initializeParameter,
                    string.IsNullOrEmpty(customRoute) ? pageRoute : customRoute);
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        private async Task InternalNavigateAsync<TPage, TViewModel>(string customRoute = null)
            where TPage : Page, INorratecShellPage<TViewModel>
            where TViewModel : class, IShellViewModelBase
        {
            var pageRoute = GetPageRoute<TPage>();

            await _semaphore.WaitAsync();

            try
            {
                await InitializeAndNavigateAsync<TViewModel>(string.IsNullOrEmpty(customRoute) ? pageRoute : customRoute);
            }
            finally
            {
                _semaphore.SafeRelease();
            }
        }

        private async Task InitializeAndNavigateAsync<TViewModel, TParam>(TParam initializeParameter, string route)
            where TViewModel : class, IShellViewModelBase, IInitializeWith<TParam>
        {
            IDisposable subscription = null;

            // Handles only the first publication: whatever view model arrives, the subscription is
            // then disposed, and only a TViewModel is initialized with initializeParameter.
            subscription = _shellViewModelCreatedSubject.Subscribe(viewModel =>
            {
                if (viewModel is TViewModel typedViewModel)
                {
                    _viewModelService.InitializeViewModel<TViewModel, TParam>(typedViewModel, initializeParameter);
                }

                // subscription is still null if the subject calls back before Subscribe returns,
                // hence the null check.
                subscription?.Dispose();
            });

            // Disposed also when the navigation fails or creates no view model, so it cannot catch
            // a later navigation's view model.
            using (subscription)
            {
                await NavigateAsync(route);
            }
        }

        private async Task InitializeAndNavigateAsync<TViewModel>(string route)
            where TViewModel : class, IShellViewModelBase
        {
            IDisposable subscription = null;

            subscription = _shellViewModelCreatedSubject.Subscribe(viewModel =>
            {
                // Without a parameter, only view models that also implement IInitialize get
                // initialized; others are left as created.
                if (viewModel is TViewModel typedViewModel && typedViewModel is IInitialize initializableViewModel)
                {
                    _viewModelService.InitializeViewModel(initializableViewModel);
                }

                subscription?.Dispose();
            });

            // Disposed also when the navigation fails or creates no view model, so it cannot catch
            // a later navigation's view model.
            using (subscription)
            {
                await NavigateAsync(route);
            }
        }

        private static async Task NavigateAsync(string route)
        {
            await Shell.Current.GoToAsync(route, true);
        }

        private static void CheckIfNavigationWasInitialized()
        {
            // Any main page, including one set outside this service, counts as initialized.
            if (Application.Current.MainPage is not null)
            {
                throw new Exception("Navigation was already initialized");
            }
        }

        private string GetPageRoute<TPage>()
            where TPage : INorratecShellPage<IShellViewModelBase>
        {
            var pageRoute = _routeService.GetRoute<TPage>();

            // Example: a page type that was never registered with the route service yields an
            // empty route and this exception, before any navigation starts.
            if (string.IsNullOrEmpty(pageRoute))
            {
                throw new Exception("Route for TPage was not registered");
            }

            return pageRoute;
        }
    }
}
