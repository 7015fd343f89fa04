/*
 * Builds the environment for service-level tests: a StrongInject container that extends the
 * framework module with small recording implementations of the app-provided interfaces, and a base
 * class that every service test derives from. The base constructor initialises Forms and the popup
 * plugin on a host activity and points app data at a fresh temp folder. It then releases any
 * earlier service provider, subscribes to logged errors and builds the container, and only after
 * that creates the activity, so the Application it loads finds the services in place. Dispose
 * undoes this and returns process-wide device state (geolocator, permissions, fingerprint, store
 * version, data folder) to fixed defaults, because that state is static and every test shares it.
 * The page, popup, view-model and Shell types give navigation tests something to push and observe.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;
using ApiService.Common.Services;
using ApiService.Core.Authentication;
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using ApiService.Services.ApiServices;
using ApiService.Services.Assignments;
using ApiService.Services.Subjects;
using BusinessLogic.Interfaces;
using BusinessLogic.Services;
using CacheService.Abstraction;
using NORRATEC.Core.Auth;
using NORRATEC.Core.Settings;
using NORRATEC.DependencyInjection;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Framework.Forms;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Enums;
using NORRATEC.Interfaces.Models;
using NORRATEC.Interfaces.Models.Analytics.Abstractions;
using NORRATEC.Logging;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Subjects;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Abstractions;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Services;
using NORRATEC.Services.Subjects;
using Plugin.Fingerprint;
using Plugin.Fingerprint.Abstractions;
using Plugin.Geolocator;
using Rg.Plugins.Popup.Contracts;
using Rg.Plugins.Popup.Services;
using StrongInject;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Instrumentation = Android.App.Instrumentation;

namespace NORRATEC.Tests.NorratecServices
{
    /// <summary>
    /// The framework module (017) with the app-provided pieces as small test implementations (over
    /// the module's DependencyService factories) and the app's screens.
    /// </summary>
    [Register(typeof(TestAppSecrets), Scope.SingleInstance, typeof(IAppSecrets), typeof(IAppAuthModel))]
    [Register(typeof(SslErrors), Scope.SingleInstance, typeof(ISslCertificateErrorHandler))]
    [Register(typeof(FacebookSettingsStore), Scope.SingleInstance, typeof(IFacebookSettingsProvider), typeof(FacebookSettingsStore))]
    [Register(typeof(RecordingFirebase), Scope.SingleInstance, typeof(IFirebaseAnalyticsService), typeof(RecordingFirebase))]
    [Register(typeof(RecordingFacebookEvents), Scope.SingleInstance, typeof(INativeFacebookEventLogger), typeof(RecordingFacebookEvents))]
    [Register(typeof(BiometricConfig), Scope.SingleInstance, typeof(IBiometricAuthenticationManagerConfig), typeof(BiometricConfig))]
    [Register(typeof(AuthenticationServices.AppleSignInService), Scope.SingleInstance, typeof(ISignWithAppleIosService), typeof(AuthenticationServices.AppleSignInService))]
    [Register(typeof(HomePage))]
    [Register(typeof(MenuPage))]
    [Register(typeof(OrderPage))]
    [Register(typeof(ScreenViewModel))]
    [Register(typeof(ChoicePopup))]
    [Register(typeof(ChoiceViewModel))]
    [Register(typeof(DetailViewModel))]
    public partial class ServicesContainer : NorratecFrameworkFormsModule,
        IContainer<ILogger>, IContainer<Fundamentals>, IContainer<INavigationService>, IContainer<NavigationFlowSubject>,
        IContainer<IShellNavigationService>, IContainer<IRouteService>, IContainer<IPopupService>, IContainer<IUIInjectionService>,
        IContainer<IApplicationService>, IContainer<IGeoLocationService>, IContainer<IBiometricAuthenticationManager>,
        IContainer<IFacebookLoginService>, IContainer<ISignWithAppleService>, IContainer<INorratecAnalyticsService>,
        IContainer<IFacebookEventLogger>, IContainer<ITaguchiService>, IContainer<IExternalBrowserService>,
        IContainer<IImageCacheService>, IContainer<ICacheService>, IContainer<ILocalFileService>, IContainer<IAppInstanceSettings>,
        IContainer<ILocationsBusinessLogicService>, IContainer<IMemberService>, IContainer<ISettingsManager>, IContainer<IAuthManager>,
        IContainer<FacebookSettingsStore>, IContainer<RecordingFirebase>, IContainer<RecordingFacebookEvents>,
        IContainer<BiometricConfig>, IContainer<IPlatformLatestVersion>, IContainer<StoreVersion>, IContainer<AuthenticationServices.AppleSignInService>,
        IContainer<ShellViewModelCreatedSubject>, IContainer<HomePage>, IContainer<MenuPage>, IContainer<OrderPage>,
        IContainer<ChoicePopup>, IContainer<DetailViewModel>, IContainer<IHapticFeedbackService>, IContainer<IWidgetService>
    {
        /// <summary>
        /// The services read it once per process, as the platform hands out one.
        /// </summary>
        [Instance(Options.AsEverythingPossible)]
        public static StoreVersion StoreVersionInstance => StoreVersion.Device;
    }

    /// <summary>
    /// Starts the headless Forms platform as the app's activity does, the backend stand-in once on
    /// a free loopback port, and the services over a fresh Application and a private data folder;
    /// records the errors the Logger reports and releases everything afterwards.
    /// </summary>
    public abstract class ServicesTestBase : IDisposable
    {
        /// <summary>
        /// Started lazily, at most once per process, on port 0 so the OS picks a free loopback
        /// port; Address reads back the URL actually bound. Every test shares this one server, so
        /// records created by one test remain for later ones.
        /// </summary>
        private static readonly Lazy<string> Backend = new Lazy<string>(() =>
            global::Backend.BackendServer.Address(global::Backend.BackendServer.Start("http://127.0.0.1:0")));

        /// <summary>
        /// Filled from the static Logger.ErrorLogged event, which may be raised on any thread,
        /// hence the concurrent queue. Tests assert on its contents, for example that exactly one
        /// OperationCanceledException was logged.
        /// </summary>
        protected readonly ConcurrentQueue<Exception> LoggedErrors = new ConcurrentQueue<Exception>();
        /// <summary>
        /// Unique per test instance (a GUID in "N" format, 32 hex digits without dashes), so no two
        /// tests share files; Dispose deletes it.
        /// </summary>
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "norratec-services-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Captured before the constructor overrides the process-wide value, so Dispose can put it
        /// back.
        /// </summary>
        private readonly string _appDataFolder = Xamarin.Essentials.FileSystem.AppDataDirectory;
        /// <summary>
        /// Created during field initialisation, before the constructor body runs, because
        /// Forms.Init and Popup.Init both need the activity.
        /// </summary>
        private readonly HostActivity _activity = new HostActivity();

        protected ServicesTestBase()
        {
            // Forms has to be initialised before any page or Application is created.
            Forms.Init(_activity, null);
            Rg.Plugins.Popup.Popup.Init(_activity);
            // Redirected before the container is built, so services that read the data directory
            // while they are being created see this test's private folder.
            Xamarin.Essentials.FileSystem.AppDataDirectory = _dataFolder;
            // Drops services left over from an earlier test, so singletons such as
            // RecordingFirebase or BiometricConfig start with empty records.
            NorratecServiceProvider.Instance.Release();
            // Subscribed before the container is built, so errors logged while services start are
            // also captured.
            Logger.ErrorLogged += OnErrorLogged;
            // Must come before CallActivityOnCreate, so the services exist by the time the
            // activity loads its Application.
            Fundamentals.Init<ServicesContainer>(NorratecServiceProvider.Instance);
            // Runs HostActivity.OnCreate, which loads a new Application; ShowMainPage depends on
            // the Application.Current this sets.
            new Instrumentation().CallActivityOnCreate(_activity, null);
        }

        /// <summary>
        /// The first read starts the server; TestAppSecrets.ApiUrl reads it, so the first API call
        /// made by any service triggers startup.
        /// </summary>
        public static string BackendUrl => Backend.Value;

        /// <summary>
        /// Resolves from the process-wide provider, so it returns this test's services only between
        /// the constructor and Dispose.
        /// </summary>
        protected static T Resolve<T>() => NorratecServiceProvider.Instance.ResolveService<T>();

        /// <summary>
        /// Makes the page the app's main page, which the platform then shows.
        /// </summary>
        protected static void ShowMainPage(Page page) => Application.Current.MainPage = page;

        /// <summary>
        /// Plays the user at the alerts the platform shows: each is recorded, and the first ones (up
        /// to answers) are answered with the answer; later ones stay open.
        /// </summary>
        protected List<AlertArguments> AnswerAlerts(bool answer, int answers = int.MaxValue)
        {
            // Handed back to the caller and filled as alerts arrive, so the test can inspect them
            // after triggering the action.
            var alerts = new List<AlertArguments>();
            // Replaces any earlier handler, so only the most recent AnswerAlerts call decides the
            // answers; Dispose resets it to null.
            FormsAppCompatActivity.AlertAnswer = args =>
            {
                // The handler may run on another thread, so adding the alert and reading the count
                // happen under one lock.
                lock (alerts)
                {
                    alerts.Add(args);
                    // The count is taken after the add. With answers = 2, the first two alerts
                    // receive answer and the third gets null, which leaves it open. With the
                    // default int.MaxValue every alert is answered.
                    return alerts.Count > answers ? null : answer;
                }
            };
            return alerts;
        }

        /// <summary>
        /// Polls the condition every 10 ms and gives up after about 5 seconds. It returns false
        /// rather than throwing, so the caller's Assert reports the failure. A condition that
        /// already holds returns true without any delay.
        /// </summary>
        protected static async Task<bool> EventuallyAsync(Func<bool> condition)
        {
            var stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                if (stopwatch.ElapsedMilliseconds > 5000)
                    return false;

                await Task.Delay(10);
            }

            return true;
        }

        /// <summary>
        /// Stores the exception the Logger reported, in arrival order.
        /// </summary>
        private void OnErrorLogged(object sender, ErrorEventArgs e) => LoggedErrors.Enqueue(e.GetException());

        public void Dispose()
        {
            // Unsubscribing first keeps errors raised during teardown out of LoggedErrors, and
            // stops the static event from holding on to this test instance.
            Logger.ErrorLogged -= OnErrorLogged;
            // Destroys the activity before the services are released, while its pages can still
            // reach them.
            new Instrumentation().CallActivityOnDestroy(_activity);
            FormsAppCompatActivity.AlertAnswer = null;
            // Reverse walks the popup stack from the top, so each removal takes the topmost page.
            // Wait blocks because Dispose is synchronous.
            foreach (var popup in PopupNavigation.Instance.PopupStack.Reverse())
            {
                PopupNavigation.Instance.RemovePageAsync(popup, false).Wait();
            }

            // The next test's constructor also releases, so the provider is cleared at both ends
            // of every test.
            NorratecServiceProvider.Instance.Release();

            // The device goes back to how the stand-ins start: no fix, nothing asked, nothing enrolled.
            var gps = (DeviceGeolocator)CrossGeolocator.Current;
            // Stops any listening a test started, then clears the position, so the next test
            // begins with no device position.
            gps.StopListeningAsync().Wait();
            gps.SetDevicePosition(null);
            // Status Unknown with a Denied request answer means any service that asks for location
            // permission is refused, unless a test sets another answer.
            Xamarin.Essentials.Permissions.SetStatus<Xamarin.Essentials.Permissions.LocationWhenInUse>(Xamarin.Essentials.PermissionStatus.Unknown);
            Xamarin.Essentials.Permissions.SetRequestAnswer<Xamarin.Essentials.Permissions.LocationWhenInUse>(Xamarin.Essentials.PermissionStatus.Denied);
            // Resets the fingerprint device to no enrolled biometrics, no passcode, and a prompt
            // that answers Canceled.
            var fingerprint = (DeviceFingerprint)CrossFingerprint.Current;
            (fingerprint.EnrolledType, fingerprint.HasPasscode, fingerprint.PromptAnswer) = (AuthenticationType.None, false, FingerprintAuthenticationResultStatus.Canceled);
            // The directory captured at construction is restored before the private folder is
            // deleted.
            Xamarin.Essentials.FileSystem.AppDataDirectory = _appDataFolder;
            (StoreVersion.Device.InstalledVersion, StoreVersion.Device.LatestVersion) = ("1.0.0", "1.0.0");
            // Deletion is best effort. An IOException, for example from a file still open, is
            // swallowed so teardown cannot fail the test, and the folder then stays in the temp
            // directory.
            try
            {
                Directory.Delete(_dataFolder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// The app's screen, showing a fresh Application.
        /// </summary>
        private sealed class HostActivity : FormsAppCompatActivity
        {
            /// <summary>
            /// Each activity creation loads a brand-new Application, so no test sees
            /// Application.Current or a main page left by an earlier one.
            /// </summary>
            protected override void OnCreate(Bundle savedInstanceState)
            {
                base.OnCreate(savedInstanceState);
                LoadApplication(new Application());
            }
        }
    }

    /// <summary>
    /// Points the API at the shared test server with a fixed client key. Every SSL public key,
    /// proxy and notification setting is null, and analytics is switched on.
    /// </summary>
    public sealed class TestAppSecrets : IAppSecrets
    {
        public string ApiUrl => ServicesTestBase.BackendUrl + "/api/";
        public string ApiKey => "test-client-app-key";
        public string ApiSslPublicKey => null;
        public string FallbackApiSslPublicKey => null;
        public string ProxyHost => null;
        public string ProxyPort => null;
        public string NotificationHubConnectionString => null;
        public string NotificationHubAppIdentifier => null;
        public string AppCenterAndroidSecretKey => null;
        public string AppCenterIOSSecretKey => null;
        public bool IsAnalyticsEnabled => true;
    }

    public sealed class SslErrors : ISslCertificateErrorHandler
    {
        /// <summary>
        /// Does nothing and completes at once.
        /// </summary>
        public Task HandleAsync() => Task.CompletedTask;
    }

    public sealed class FacebookSettingsStore : IFacebookSettingsProvider
    {
        /// <summary>
        /// Settable so a test can swap it out: SignInTests sets it to default to take away the app
        /// id. The value matches SignInTests.FacebookAppId, which is the id linked members are
        /// created under.
        /// </summary>
        public FacebookSettings Settings { get; set; } = new FacebookSettings(4711);

        public Task<FacebookSettings> GetSettingsAsync(CancellationToken cancellationToken) => Task.FromResult(Settings);
    }

    public sealed class RecordingFirebase : IFirebaseAnalyticsService
    {
        /// <summary>
        /// Concurrent because events may be logged from any thread. The parameters are copied with
        /// ToList, so a lazily evaluated sequence is captured as it was when logged.
        /// </summary>
        public ConcurrentQueue<(string Name, List<FirebaseAnalyticsParameter> Parameters)> Events { get; } = new();
        /// <summary>
        /// Null means no user id is set; SetUserId fills it and ClearUserId returns it to null.
        /// </summary>
        public long? UserId { get; private set; }

        public void LogEvent(string eventId, IEnumerable<FirebaseAnalyticsParameter> parameters) => Events.Enqueue((eventId, parameters.ToList()));
        public void SetUserId(long userId) => UserId = userId;
        public void ClearUserId() => UserId = null;
    }

    public sealed class RecordingFacebookEvents : INativeFacebookEventLogger
    {
        /// <summary>
        /// A plain List, so events are recorded without any locking.
        /// </summary>
        public List<(FacebookEventType Type, string Payload)> Events { get; } = new();

        public void LogEvent(FacebookEventType eventType, string payload = null) => Events.Add((eventType, payload));
    }

    public sealed class BiometricConfig : IBiometricAuthenticationManagerConfig
    {
        /// <summary>
        /// A public field so that Interlocked.Increment can take it by ref; it counts
        /// TurnLockoutOnAsync calls safely across threads.
        /// </summary>
        public int Lockouts;
        public TimeSpan AuthenticationTimeout => TimeSpan.FromMinutes(1);
        public string AuthenticationPromptTitle => "Unlock";
        public string AuthenticationPromptReason => "Confirm it is you";

        public Task TurnLockoutOnAsync()
        {
            Interlocked.Increment(ref Lockouts);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The app store's view of the app (installed and published at the backend's minimum unless a
    /// test says otherwise); opening the store is counted.
    /// </summary>
    public sealed class StoreVersion : IPlatformLatestVersion
    {
        /// <summary>
        /// One instance per process. The container hands it out through StoreVersionInstance, and
        /// ServicesTestBase.Dispose resets both versions to "1.0.0".
        /// </summary>
        public static StoreVersion Device { get; } = new StoreVersion();

        public string InstalledVersion { get; set; } = "1.0.0";
        public string LatestVersion { get; set; } = "1.0.0";
        public int StoreOpened { get; set; }
        public string StoreCountryIso2Code { get; set; }

        /// <summary>
        /// Compares as System.Version, so "1.10.0" counts as newer than "1.9.0", which a string
        /// comparison would get wrong. Both values must parse as versions, or the Version
        /// constructor throws.
        /// </summary>
        public Task<bool> IsUsingLatestVersionAsync() => Task.FromResult(new Version(InstalledVersion) >= new Version(LatestVersion));
        public Task<string> GetLatestStoreVersionAsync() => Task.FromResult(LatestVersion);
        /// <summary>
        /// FromResult(StoreOpened++) increments the counter and wraps the value it had before;
        /// callers see only a plain Task.
        /// </summary>
        public Task OpenStoreAsync() => Task.FromResult(StoreOpened++);
    }

    /// <summary>
    /// A screen's view model: records how it was initialised and told about navigation.
    /// </summary>
    public class ScreenViewModel : ViewModelCommonBase, IInitialize, IInitializeWith<string>
    {
        /// <summary>
        /// Calls are recorded in order, for example ["init:abc", "navigated"] after navigating with
        /// the parameter "abc".
        /// </summary>
        public List<string> Calls { get; } = new List<string>();
        public bool IsDisposed { get; private set; }

        public Task InitializeAsync() => Record("init");
        public Task InitializeAsync(string parameter) => Record("init:" + parameter);
        public override Task OnNavigatedAsync() => Record("navigated");
        public override Task OnBackNavigatedAsync() => Record("back");

        private Task Record(string call)
        {
            Calls.Add(call);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Set before the base disposes, so tests can check that a view model was disposed once its
        /// page left the stack.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            IsDisposed = true;
            base.Dispose(disposing);
        }
    }

    public class ScreenPage : ContentPage, INorratecPage<ScreenViewModel>
    {
        /// <summary>
        /// The same instance serves as BindingContext and ViewModel.
        /// </summary>
        public ScreenPage(ScreenViewModel viewModel) => BindingContext = ViewModel = viewModel;

        public ScreenViewModel ViewModel { get; }
        public Color BarTextColor => Color.White;
    }

    /// <summary>
    /// A separate type so the container registers it apart from OrderPage and navigation can target
    /// it by type, while it shares ScreenPage's behaviour.
    /// </summary>
    public sealed class MenuPage : ScreenPage
    {
        public MenuPage(ScreenViewModel viewModel) : base(viewModel) { }
    }

    public sealed class OrderPage : ScreenPage
    {
        public OrderPage(ScreenViewModel viewModel) : base(viewModel) { }
    }

    /// <summary>
    /// The app's first page: the navigation stack, started on a content page.
    /// </summary>
    public sealed class HomePage : NavigationPage, INorratecPage<ScreenViewModel>
    {
        /// <summary>
        /// The root ContentPage keeps the navigation stack from ever being empty. Only ViewModel is
        /// set here; BindingContext is left unset.
        /// </summary>
        public HomePage(ScreenViewModel viewModel) : base(new ContentPage()) => ViewModel = viewModel;

        public ScreenViewModel ViewModel { get; }
    }

    public sealed class ChoiceViewModel : ScreenViewModel, INorratecPopupViewModel<string>
    {
        /// <summary>
        /// Plain settable properties; nothing in this file sets them.
        /// </summary>
        public bool IsPopupClosing { get; set; }
        public Action<string> ClosePopup { get; set; }
    }

    public sealed class ChoicePopup : NorratecPopupPageBase<ChoiceViewModel, string>
    {
        public ChoicePopup(ChoiceViewModel viewModel) : base(viewModel) { }
    }

    /// <summary>
    /// A distinct type, so the container registers it and DetailShellPage resolves it apart from
    /// other ScreenViewModels.
    /// </summary>
    public sealed class DetailViewModel : ScreenViewModel
    {
    }

    /// <summary>
    /// A Shell page, created by Shell routing: it takes its view model from the app's services and
    /// says it created it.
    /// </summary>
    public sealed class DetailShellPage : ContentPage, INorratecShellPage<DetailViewModel>
    {
        public DetailShellPage()
        {
            // Shell routing creates the page with its parameterless constructor, so the view model
            // comes from Fundamentals.ServiceProvider instead of constructor injection.
            BindingContext = ViewModel = Fundamentals.ServiceProvider.ResolveService<DetailViewModel>();
            // Publishes the new view model on ShellViewModelCreatedSubject, so subscribers learn
            // which view model a Shell navigation produced.
            Fundamentals.ServiceProvider.ResolveService<ShellViewModelCreatedSubject>().OnNext(ViewModel);
        }

        public DetailViewModel ViewModel { get; }
    }

    public sealed class AppShell : Shell
    {
        /// <summary>
        /// The Shell's only item is the "home" route with an empty page.
        /// </summary>
        public AppShell() => Items.Add(new ShellContent { Route = "home", Content = new ContentPage() });
    }
}
