/*
 * Exercises INavigationService, IShellNavigationService, IPopupService, IUIInjectionService and
 * IApplicationService. They run against a HomePage-rooted navigation stack, an AppShell and the
 * Rg.Plugins.Popup stack. Page and popup view models log lifecycle calls in Calls: "init:" plus
 * the parameter, "navigated" and "back". They also expose IsDisposed, so the tests can assert both
 * initialisation order and release. Page navigation needs StartNavigation first.
 * NavigationFlowSubject records pushes and pops, and AnswerAlerts and StoreVersion script the
 * alerts and store versions for the update checks.
 */
using System.Linq;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions.Enums;
using NORRATEC.Logging.Subjects;
using NORRATEC.Mvvm.Interfaces;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;
using Xunit;

namespace NORRATEC.Tests.NorratecServices
{
    [Collection(NORRATEC.Tests.Foundation.ProcessWideStateCollection.Name)]
    public class NavigationAndPopupTests : ServicesTestBase
    {
        private INavigationService Navigation => Resolve<INavigationService>();

        /// <summary>
        /// Initialises navigation with home as the root and "start" as its parameter. A second call
        /// throws.
        /// </summary>
        private HomePage StartNavigation()
        {
            var home = Resolve<HomePage>();
            Navigation.InitializeNavigation<HomePage, ScreenViewModel, string>(home, "start");
            return home;
        }

        [Fact]
        public async Task Pages_are_pushed_with_initialised_view_models_and_popped_back()
        {
            var home = StartNavigation();

            // A pushed page's view model gets init with its parameter and then navigated. A
            // parameterless push records a plain "init".
            await Navigation.NavigateByPageAsync<MenuPage, ScreenViewModel, string>("menu 7");
            await Navigation.NavigateByPageAsync<OrderPage, ScreenViewModel>();
            var menu = (MenuPage)home.Navigation.NavigationStack[1];
            var order = (OrderPage)home.CurrentPage;

            Assert.Same(home, Application.Current.MainPage);
            // The root view model is initialised but never gets navigated.
            Assert.Equal(new[] { "init:start" }, home.ViewModel.Calls);
            Assert.Equal(new[] { "init:menu 7", "navigated" }, menu.ViewModel.Calls);
            Assert.Equal(new[] { "init", "navigated" }, order.ViewModel.Calls);
            // The bar text colour of the root navigation page is expected to be white after
            // navigation starts.
            Assert.Equal(Color.White, home.BarTextColor);

            // Going back pops the top page, disposes its view model and calls back on the view
            // model of the page now shown.
            await Navigation.GoBackAsync();

            Assert.Same(menu, home.CurrentPage);
            Assert.True(order.ViewModel.IsDisposed);
            Assert.Equal("back", menu.ViewModel.Calls.Last());
            // The flow subject records each push and pop with the page's name, in order.
            var flow = Resolve<NavigationFlowSubject>().Value.Select(x => (x.SenderName, x.Flow));
            Assert.Equal(new[] { (nameof(MenuPage), Flow.Push), (nameof(OrderPage), Flow.Push), (nameof(OrderPage), Flow.Pop) }, flow);

            await Navigation.GoBackToRootAsync();
            Assert.Single(home.Navigation.NavigationStack);
        }

        [Fact]
        public async Task Going_back_to_a_page_removes_every_page_above_it()
        {
            var home = StartNavigation();
            await Navigation.NavigateByPageAsync<MenuPage, ScreenViewModel>();
            // The stack becomes home, menu and four OrderPages, six pages in all.
            for (var i = 0; i < 4; i++)
            {
                await Navigation.NavigateByPageAsync<OrderPage, ScreenViewModel>();
            }

            // Skip(2) leaves exactly the four OrderPages above the menu.
            var above = home.Navigation.NavigationStack.Skip(2).Cast<OrderPage>().ToList();

            // Returning to the menu pops all four and disposes each of their view models, leaving
            // home and menu.
            await Navigation.GoBackToSpecifiedPageAsync<MenuPage, ScreenViewModel>();

            Assert.IsType<MenuPage>(home.CurrentPage);
            Assert.Equal(2, home.Navigation.NavigationStack.Count);
            Assert.All(above, page => Assert.True(page.ViewModel.IsDisposed));

            // A page not on the stack is pushed instead.
            await Navigation.GoBackToSpecifiedPageAsync<OrderPage, ScreenViewModel>();
            Assert.IsType<OrderPage>(home.CurrentPage);

            // ClearStack removes every page below the current one, leaving only the OrderPage.
            Navigation.ClearStack();
            Assert.IsType<OrderPage>(Assert.Single(home.Navigation.NavigationStack));
        }

        [Fact]
        public async Task Going_back_to_the_page_on_top_stays_on_it()
        {
            var home = StartNavigation();
            await Navigation.NavigateByPageAsync<MenuPage, ScreenViewModel>();
            await Navigation.NavigateByPageAsync<OrderPage, ScreenViewModel>();
            var order = (OrderPage)home.CurrentPage;

            // The target is already on top, so nothing is popped, pushed or disposed, and the
            // stack keeps three pages.
            await Navigation.GoBackToSpecifiedPageAsync<OrderPage, ScreenViewModel>();

            Assert.Same(order, home.CurrentPage);
            Assert.Equal(3, home.Navigation.NavigationStack.Count);
            Assert.False(order.ViewModel.IsDisposed);
        }

        [Fact]
        public async Task Navigation_needs_a_navigation_stack_and_starts_once()
        {
            // Before InitializeNavigation there is no stack, so navigating throws.
            await Assert.ThrowsAnyAsync<System.Exception>(() => Navigation.NavigateByPageAsync<MenuPage, ScreenViewModel>());

            StartNavigation();
            Assert.ThrowsAny<System.Exception>(() => StartNavigation());
        }

        [Fact]
        public async Task Shell_navigates_by_route_initialising_and_releasing_the_view_model()
        {
            // The route is registered before the shell is initialised and navigated.
            Resolve<IRouteService>().RegisterRoute<DetailShellPage>("detail");
            var shellNavigation = Resolve<IShellNavigationService>();
            shellNavigation.InitializeNavigation(new AppShell());

            await shellNavigation.NavigateToAsync<DetailShellPage, DetailViewModel, string>("order 12");

            var detail = Assert.IsType<DetailShellPage>(Shell.Current.CurrentPage);
            // Initialisation arrives asynchronously, so the call log is polled.
            Assert.True(await EventuallyAsync(() => detail.ViewModel.Calls.Contains("init:order 12")));

            // Going back leaves the detail page and disposes its view model.
            await shellNavigation.GoBackAsync();

            Assert.IsNotType<DetailShellPage>(Shell.Current.CurrentPage);
            Assert.True(detail.ViewModel.IsDisposed);
        }

        [Fact]
        public async Task After_a_failed_shell_navigation_the_next_view_model_gets_only_its_own_parameter()
        {
            Resolve<IRouteService>().RegisterRoute<DetailShellPage>("detail");
            var shellNavigation = Resolve<IShellNavigationService>();
            shellNavigation.InitializeNavigation(new AppShell());

            // The route "nowhere" fails and throws. The test then checks that its parameter is not
            // handed to the next view model.
            await Assert.ThrowsAnyAsync<System.Exception>(() => shellNavigation.NavigateToAsync<DetailShellPage, DetailViewModel, string>("order 11", "nowhere"));
            await shellNavigation.NavigateToAsync<DetailShellPage, DetailViewModel, string>("order 12");

            var detail = Assert.IsType<DetailShellPage>(Shell.Current.CurrentPage);
            Assert.True(await EventuallyAsync(() => detail.ViewModel.Calls.Contains("init:order 12")));
            Assert.DoesNotContain("init:order 11", detail.ViewModel.Calls);
        }

        [Fact]
        public async Task A_popup_gets_its_parameter_and_returns_its_result()
        {
            var popups = Resolve<IPopupService>();
            // The task is not awaited yet, because it completes only when the popup closes. The
            // popup itself is already on the stack.
            var shown = popups.ShowPopupAsync<ChoicePopup, ChoiceViewModel, string, string>("size");
            var popup = Assert.IsType<ChoicePopup>(Assert.Single(PopupNavigation.Instance.PopupStack));
            Assert.True(await EventuallyAsync(() => popup.ViewModel.Calls.Contains("init:size") && popup.ViewModel.Calls.Contains("navigated")));

            // Closing with a value completes the task with it, pops the popup and disposes the
            // view model.
            popup.ViewModel.ClosePopup("large");

            Assert.Equal("large", await shown);
            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.True(popup.ViewModel.IsDisposed);
        }

        [Fact]
        public async Task A_built_popup_gets_its_parameter_too()
        {
            var popup = Resolve<ChoicePopup>();
            // The overload that takes a built popup still initialises its view model with the
            // parameter.
            var shown = Resolve<IPopupService>().ShowPopupAsync<ChoicePopup, ChoiceViewModel, string, string>(popup, "milk");

            Assert.True(await EventuallyAsync(() => popup.ViewModel.Calls.Contains("init:milk")));
            popup.ViewModel.ClosePopup("oat");
            Assert.Equal("oat", await shown);
        }

        [Fact]
        public async Task Cancelling_the_wait_for_a_popups_result_ends_it_and_closes_the_popup()
        {
            using var cancellation = new System.Threading.CancellationTokenSource();
            // BeginShowPopupAsync returns a function, and calling it gives the task that waits for
            // the result. Cancelling the token cancels that task and removes the popup.
            var result = await Resolve<IPopupService>().BeginShowPopupAsync<ChoicePopup, ChoiceViewModel, string, string>("size", cancellation.Token);
            var waiting = result();

            // The popup stays open a moment before the caller gives up on it.
            await Task.Delay(200);
            cancellation.Cancel();

            Assert.True(await EventuallyAsync(() => waiting.IsCanceled));
            Assert.Empty(PopupNavigation.Instance.PopupStack);
        }

        [Fact]
        public async Task The_same_popup_with_the_same_parameter_shows_once_and_all_close()
        {
            var popups = Resolve<IPopupService>();
            // A second request with the same popup type and parameter returns null at once without
            // pushing. A different parameter pushes, which makes two popups.
            var first = popups.ShowPopupAsync<ChoicePopup, ChoiceViewModel, string, string>("size");
            var repeat = await popups.ShowPopupAsync<ChoicePopup, ChoiceViewModel, string, string>("size");
            var other = popups.ShowPopupAsync<ChoicePopup, ChoiceViewModel, string, string>("milk");

            Assert.Null(repeat);
            Assert.Equal(2, PopupNavigation.Instance.PopupStack.Count);

            // Closing all popups completes each pending task with null.
            await popups.CloseAllPopupsAsync(false);

            Assert.Empty(PopupNavigation.Instance.PopupStack);
            Assert.Null(await first);
            Assert.Null(await other);
            // Closed, the popup may be shown again.
            var again = popups.ShowPopupAsync<ChoicePopup, ChoiceViewModel, string, string>("size");
            Assert.Single(PopupNavigation.Instance.PopupStack);
            // Closing by popup type also completes the pending task with null.
            await popups.ClosePopupAsync<ChoicePopup>(false);
            Assert.Null(await again);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public async Task The_update_prompt_returns_the_users_answer(bool update)
        {
            // Alerts need a main page. The accept button is "Update", and the user's answer is
            // returned.
            ShowMainPage(new ContentPage());
            var alerts = AnswerAlerts(update);

            Assert.Equal(update, await Resolve<IUIInjectionService>().ShowAppUpdatePopupAsync());
            Assert.Equal("Update", Assert.Single(alerts).Accept);
        }

        [Fact]
        public async Task Below_the_backends_minimum_version_the_app_asks_to_update_again_and_again()
        {
            ShowMainPage(new ContentPage());
            // With installed 0.9 and store 1.1, each accepted prompt opens the store and is
            // followed by another prompt. Two answers give two store openings and a third alert
            // that stays open, so the gate never completes.
            var store = Resolve<StoreVersion>();
            (store.InstalledVersion, store.LatestVersion, store.StoreOpened) = ("0.9", "1.1", 0);
            var alerts = AnswerAlerts(true, answers: 2);

            var gate = Resolve<IApplicationService>().ValidateAppVersionAsync("AU");

            Assert.True(await EventuallyAsync(() => alerts.Count == 3));
            Assert.Equal(2, store.StoreOpened);
            Assert.False(gate.IsCompleted);
        }

        [Theory]
        [InlineData("1.0.0", "1.1")]
        [InlineData("0.9", "0.9.5")]
        public async Task No_update_is_asked_for_at_the_minimum_or_when_the_store_has_none(string installed, string latest)
        {
            ShowMainPage(new ContentPage());
            var store = Resolve<StoreVersion>();
            (store.InstalledVersion, store.LatestVersion) = (installed, latest);
            // In both cases, one at the minimum and one where the store offers no update, the gate
            // completes with no alert and no logged error.
            var alerts = AnswerAlerts(true, answers: 0);

            var gate = Resolve<IApplicationService>().ValidateAppVersionAsync("AU");

            Assert.True(await EventuallyAsync(() => gate.IsCompleted));
            Assert.Empty(alerts);
            Assert.Empty(LoggedErrors);
        }
    }
}
