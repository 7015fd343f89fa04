/*
 * A base Xamarin.Forms application that, when constructed, runs the subclass setup hook,
 * initializes Fundamentals with the container type and resolves the config and services it needs.
 * On start it clears the cache on the first launch of a build, starts AppCenter analytics and
 * crash reporting, and clears the app badge. It also schedules a one-time version check for the
 * first connectivity report with internet access, forwards connectivity changes to an overridable
 * handler and applies the default culture. Those subscriptions are held in one CompositeDisposable
 * that Dispose releases. On resume it raises a static event, clears the badge and, on Android
 * only, calls OnWakeUp.
 */
using System;
using System.Globalization;
using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm;
using NORRATEC.Mvvm.Extensions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Extensions.Subjects;
using CacheService.Abstraction;
using ApiService.Core.Authentication.Abstraction;
using CacheService.Abstraction.Enums;

using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;

using Plugin.Badge;

using Xamarin.Essentials;
using Xamarin.Forms;
using System.Reactive.Linq;
using System.Threading.Tasks;
using System.Reactive.Disposables;

namespace NORRATEC.Core
{
    /// <summary>
    /// TContainer is only passed to Fundamentals.Init; TAppConfig is resolved from the service
    /// provider and used for app and push-notification setup.
    /// </summary>
    public abstract class NorratecApplicationBase<
        TContainer,
        TAppConfig
        > : Application, IApplicationWakeUp, IDisposable
        where TContainer : class, IDisposable, new()
        where TAppConfig : AppConfigBase
    {
        protected readonly AsyncHelper _asyncHelper;
        protected readonly TAppConfig _appConfig;
        protected readonly IPopupService _popupService;
        protected readonly ConnectivityChangedSubject _connectivityChangedSubject;

        /// <summary>
        /// Holds the connectivity and version-check subscriptions made in OnStart so one Dispose
        /// call releases both.
        /// </summary>
        private readonly CompositeDisposable _disposable;
        private readonly INavigationService _navigationService;
        private readonly IShellNavigationService _shellNavigationService;
        private readonly IApplicationService _applicationService;
        private readonly ICacheService _cacheService;
        private readonly IAppSecrets _appSecrets;

        private bool _isDisposed;

        /// <summary>
        /// Static, so handlers attached to it are shared across instances and stay attached until
        /// removed.
        /// </summary>
        public static event EventHandler ApplicationResumed;

        /// <summary>
        /// Builds a new CultureInfo on each read; subclasses override it to change the culture
        /// applied at the end of OnStart.
        /// </summary>
        protected virtual CultureInfo DefaultCulture => new CultureInfo("en-AU");

        protected NorratecApplicationBase(INorratecServiceProvider norratecServiceProvider)
        {
            // Runs before Fundamentals.Init and before any readonly field below is assigned, so an
            // override sees those fields as null.
            ComponentInitialization();

            PreventLinkerFromStrippingCommonLocalizationReferences();

            // Runs before the ResolveService calls below, which all read
            // Fundamentals.ServiceProvider.
            Fundamentals.Init<TContainer>(norratecServiceProvider);

            _appConfig = Fundamentals.ServiceProvider.ResolveService<TAppConfig>().Guard(nameof(_appConfig));
            // The config is initialized right after it is resolved, before any other service is
            // resolved.
            _appConfig.InitializeApp();
            _asyncHelper = Fundamentals.ServiceProvider.ResolveService<AsyncHelper>().Guard(nameof(_asyncHelper));

            _popupService = Fundamentals.ServiceProvider.ResolveService<IPopupService>().Guard(nameof(_popupService));
            _navigationService = Fundamentals.ServiceProvider.ResolveService<INavigationService>().Guard(nameof(_navigationService));
            _shellNavigationService = Fundamentals.ServiceProvider.ResolveService<IShellNavigationService>().Guard(nameof(_shellNavigationService));
            _applicationService = Fundamentals.ServiceProvider.ResolveService<IApplicationService>().Guard(nameof(_applicationService));
            _cacheService = Fundamentals.ServiceProvider.ResolveService<ICacheService>().Guard(nameof(_cacheService));
            _appSecrets = Fundamentals.ServiceProvider.ResolveService<IAppSecrets>().Guard(nameof(_appSecrets));
            _connectivityChangedSubject = Fundamentals.ServiceProvider.ResolveService<ConnectivityChangedSubject>().Guard(nameof(_connectivityChangedSubject));

            // Created last; every subscription added to it happens later, in OnStart.
            _disposable = new CompositeDisposable();
        }

        public void InitializeNavigation<TPage, TViewModel>()
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            // The page is resolved together with its view model and handed to the navigation
            // service.
            var page = Fundamentals.ServiceProvider.ResolvePage<TPage, TViewModel>();
            _navigationService.InitializeNavigation<TPage, TViewModel>(page);
        }

        /// <summary>
        /// When no argument is given, the view model is initialized with default(TParam), which is
        /// null for reference types.
        /// </summary>
        public void InitializeNavigation<TPage, TViewModel, TParam>(TParam initializeParameter = default)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase, IInitializeWith<TParam>
        {
            var page = Fundamentals.ServiceProvider.ResolvePage<TPage, TViewModel>();
            _navigationService.InitializeNavigation<TPage, TViewModel, TParam>(page, initializeParameter);
        }

        public void InitializeShellNavigation<TPage>() where TPage : Shell, new()
            => _shellNavigationService.InitializeNavigation(new TPage());

        protected override void OnStart()
        {
            // Runs before base.OnStart, so the first-run cache clear happens before any other
            // startup step.
            NotifyIfFirstTimeRun();

            base.OnStart();

            // Both platform keys are combined into one string, and only Analytics and Crashes are
            // started.
            AppCenter.Start($"ios={_appSecrets.AppCenterIOSSecretKey};android={_appSecrets.AppCenterAndroidSecretKey}",
                  typeof(Analytics), typeof(Crashes));

            CrossBadge.Current.ClearBadge();

            ValidateAppVersion();

            SubscribeToConnectivityChanged();

            // Applied last, after the subscriptions are in place.
            SetCulture(DefaultCulture);
        }

        protected override void OnResume()
        {
            base.OnResume();
            ApplicationResumed?.Invoke(this, EventArgs.Empty);
            CrossBadge.Current.ClearBadge();

            // OnWakeUp is called from resume only on Android.
            if (Device.RuntimePlatform == Device.Android)
            {
                OnWakeUp();
            }
        }

        /// <summary>
        /// Does nothing by default; it runs fire-and-forget for each connectivity change, so
        /// exceptions are not seen by the subscriber.
        /// </summary>
        protected virtual async Task OnConnectivityChangedAsync(ConnectivityChangedEventArgs args)
        {
            await Task.CompletedTask;
        }

        protected void InitializePushNotifications()
        {
            _appConfig.InitializePushNotificationsHandler();
        }

        private void SubscribeToConnectivityChanged()
        {
            var connectivityChangedDisposable = _connectivityChangedSubject.AsyncSubscribe(e =>
            {
                // The handler is started without awaiting it, and AsyncMode.Swap is passed through
                // to FireTaskAndForget.
                _asyncHelper.FireTaskAndForget(() => OnConnectivityChangedAsync(e), AsyncMode.Swap);
            });

            _disposable.Add(connectivityChangedDisposable);
        }

        private void ValidateAppVersion()
        {
            // FirstAsync skips notifications without internet and completes after the first one
            // that has it, so the version check runs at most once per start.
            var validateVersionDisposable = _connectivityChangedSubject
                .FirstAsync(args => args.NetworkAccess == NetworkAccess.Internet)
                .SubscribeTask(async (_, _) => await _applicationService.ValidateAppVersionAsync("au"));

            _disposable.Add(validateVersionDisposable);
        }

        /// <summary>
        /// Each calendar is constructed and discarded; the instances are never used.
        /// </summary>
        private void PreventLinkerFromStrippingCommonLocalizationReferences()
        {
            new ChineseLunisolarCalendar();
            new HebrewCalendar();
            new HijriCalendar();
            new JapaneseCalendar();
            new JapaneseLunisolarCalendar();
            new KoreanCalendar();
            new KoreanLunisolarCalendar();
            new PersianCalendar();
            new TaiwanCalendar();
            new TaiwanLunisolarCalendar();
            new ThaiBuddhistCalendar();
            new UmAlQuraCalendar();
        }

        private static void SetCulture(CultureInfo targetCultureInfo)
        {
            // Only the UI culture name is compared, yet both culture defaults are set; if the
            // names already match, nothing changes.
            if (!string.Equals(CultureInfo.CurrentUICulture.Name, targetCultureInfo.Name))
            {
                CultureInfo.DefaultThreadCurrentCulture = targetCultureInfo;
                CultureInfo.DefaultThreadCurrentUICulture = targetCultureInfo;
            }
        }

        void NotifyIfFirstTimeRun()
        {
            // True on the first launch of each new build, so the cache is cleared once per
            // installed build.
            if (VersionTracking.IsFirstLaunchForCurrentBuild)
            {
                _cacheService.ClearCache(ClearCacheReason.FirstRun);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeat calls return here, so the subscriptions are disposed at most once.
            if (_isDisposed)
                return;

            // When disposing is false, only the flag is set and the subscriptions are left as they
            // are.
            if (disposing)
                _disposable?.Dispose();

            _isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Empty by default; on Android it is called from OnResume.
        /// </summary>
        public virtual void OnWakeUp()
        {
        }

        /// <summary>
        /// Called first in the constructor, before any service is resolved.
        /// </summary>
        abstract protected void ComponentInitialization();
    }
}
