/*
 * Sets up the app's shared composition: a static startup hook that loads app images from the
 * caller's assembly, and a StrongInject module listing the services, subjects, business-logic and
 * API classes the container can build. Registrations take three forms. Register attributes map
 * concrete classes to the types they are requested as. Instance properties hand existing
 * singletons (the service provider, popup navigation, geolocator) to the container. Factory
 * methods pull per-platform implementations out of Xamarin.Forms DependencyService. StrongInject's
 * source generator reads the module at compile time, so an unresolvable dependency in a container
 * built from it surfaces when compiling rather than when resolving.
 */
using CacheService;
using CacheService.Abstraction;
using Flurl.Http.Configuration;
using NORRATEC.Core.Auth;
using NORRATEC.Core.Payments;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Core.PushNotifications;
using NORRATEC.Core.Settings;
using NORRATEC.Core.Subjects;
using NORRATEC.DependencyInjection;
using NORRATEC.Extensions;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Extensions.Subjects;
using NORRATEC.Framework.Forms.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Logging;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Logging.Subjects;
using NORRATEC.Mvvm.Common.Validation;
using NORRATEC.Mvvm.Implementations;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Services;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Mvvm.Tools;
using NORRATEC.Services;
using NORRATEC.Services.Helpers;
using NORRATEC.Services.Subjects;
using Plugin.Geolocator;
using Plugin.Geolocator.Abstractions;
using Rg.Plugins.Popup.Contracts;
using StrongInject;
using Xamarin.CommunityToolkit.Initializer;
using Xamarin.Forms;
using ApiService.Interfaces;
using ApiService.Services;
using ApiService.Core.Policies;
using ApiService.Services.ApiServices;
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.Common.Services;
using ApiService.Core.Configuration;
using ApiService.Core.Handlers;
using ApiService.Core.Authentication;
using ApiService.Services.Subjects;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Services.FutureOrdering;
using BusinessLogic.Interfaces;
using BusinessLogic.Services;
using ApiService.Services.Assignments;

namespace NORRATEC.Framework.Forms
{
    public static class NorratecFrameworkForms
    {
        /// <summary>
        /// Takes any object only to reach the assembly of its runtime type. Pass an instance
        /// defined in the assembly that carries the images; a subclass from another assembly would
        /// send that assembly instead, and a null argument throws at GetType before anything loads.
        /// </summary>
        public static void Init(object startupClass)
        {
            global::NORRATEC.Mvvm.Tools.ImageTools.LoadAppImages(startupClass.GetType().Assembly);
        }
    }

    // Registrations without a Scope use StrongInject's InstancePerResolution: one object is shared
    // within a single resolve call and rebuilt on the next, while SingleInstance keeps one object
    // for the container's lifetime. Listing service types makes a class resolvable only as those
    // types, so NavigationFlowSubject and MemberSubject also list their own class, and entries
    // listing none, such as AsyncHelper, resolve only as themselves. A singleton under several
    // types, like SettingsManager as ISettingsManager and IThemeSettings, or MemberSubject as
    // IClearCache, is one shared object. DeviceHelper appears twice, making it resolvable both as
    // itself and as IDeviceHelper.
    [Register(typeof(Logger), typeof(NORRATEC.Logging.Abstractions.ILogger))]
    [Register(typeof(NorratecDispatcher), Scope.InstancePerResolution, typeof(INorratecDispatcher))]
    [Register(typeof(AsyncHelper))]
    [Register(typeof(DeviceHelper))]
    [Register(typeof(RouteService), Scope.SingleInstance, typeof(IRouteService))]
    [Register(typeof(PlatformInfoService), Scope.SingleInstance, typeof(IPlatformInfoService))]
    [Register(typeof(ShellNavigationService), Scope.SingleInstance, typeof(IShellNavigationService))]
    [Register(typeof(ViewModelService), Scope.SingleInstance, typeof(IViewModelService))]
    [Register(typeof(NavigationService), Scope.SingleInstance, typeof(INavigationService))]
    [Register(typeof(PopupService), Scope.InstancePerResolution, typeof(IPopupService))]
    [Register(typeof(PopupSemaphoresProvider), Scope.SingleInstance)]
    [Register(typeof(GeoLocationService), Scope.SingleInstance, typeof(IGeoLocationService))]
    [Register(typeof(AuthManager), Scope.SingleInstance, typeof(IAuthManager))]
    [Register(typeof(PaymentMethodsManager), Scope.SingleInstance, typeof(Core.Payments.Abstraction.IPaymentMethodsManager))]
    [Register(typeof(SettingsManager), Scope.SingleInstance, typeof(ISettingsManager), typeof(IThemeSettings))]
    [Register(typeof(LocalFileService), Scope.SingleInstance, typeof(IDatabaseFilePathResolver), typeof(global::NORRATEC.Interfaces.ILocalFileService))]
    [Register(typeof(DatabaseProvider), Scope.SingleInstance, typeof(IDatabaseProvider))]
    [Register(typeof(CacheService.CacheService), typeof(ICacheService))]
    [Register(typeof(PerBaseUrlFlurlClientFactory), Scope.SingleInstance, typeof(IFlurlClientFactory))]
    [Register(typeof(ShellViewModelCreatedSubject), Scope.SingleInstance)]
    [Register(typeof(PositionChangedSubject), Scope.SingleInstance)]
    [Register(typeof(ConnectivityChangedSubject), Scope.SingleInstance)]
    [Register(typeof(LocationImageSubject), Scope.SingleInstance)]
    [Register(typeof(PromotionImageSubject), Scope.SingleInstance)]
    [Register(typeof(ProductImageSubject), Scope.SingleInstance)]
    [Register(typeof(OnlineMenuItemImageSubject), Scope.SingleInstance)]
    [Register(typeof(OnlineMenuPageImageSubject), Scope.SingleInstance)]
    [Register(typeof(LocationPermissionGrantedSubject), Scope.SingleInstance)]
    [Register(typeof(BiometricAuthenticationFinishedSubject), Scope.SingleInstance)]
    [Register(typeof(FacebookEventLogger), Scope.SingleInstance, typeof(IFacebookEventLogger))]
    [Register(typeof(NorratecAnalyticsService), Scope.SingleInstance, typeof(INorratecAnalyticsService))]
    [Register(typeof(TaguchiService), Scope.SingleInstance, typeof(ITaguchiService))]
    [Register(typeof(FacebookLoginService), typeof(IFacebookLoginService))]
    [Register(typeof(ImageService), typeof(IImageService))]
    [Register(typeof(ExternalBrowserService), typeof(IExternalBrowserService))]
    [Register(typeof(CalendarService), typeof(ICalendarService))]
    [Register(typeof(HapticFeedbackService), typeof(IHapticFeedbackService))]
    [Register(typeof(WidgetService), typeof(IWidgetService))]
    [Register(typeof(RequestHandler), typeof(IRequestHandler))]
    [Register(typeof(ServiceAssignmentSemaphoreProvider), Scope.SingleInstance, typeof(IServiceAssignmentSemaphoreProvider))]
    [Register(typeof(LocationService), typeof(ILocationService))]
    [Register(typeof(LocationsBusinessLogicService), typeof(ILocationsBusinessLogicService))]
    [Register(typeof(PushNotificationsHandler), Scope.SingleInstance, typeof(IPushNotificationsHandler))]
    [Register(typeof(MobileNotificationService), typeof(IMobileNotificationService))]
    [Register(typeof(MemberService), typeof(IMemberService))]
    [Register(typeof(LoyaltyAppService), typeof(ILoyaltyAppService))]
    [Register(typeof(AuthService), typeof(IAuthService))]
    [Register(typeof(AuthBusinessLogic), typeof(IAuthBusinessLogic))]
    [Register(typeof(MenuFlowService), typeof(IMenuFlowService))]
    [Register(typeof(CustomerSurveyService), typeof(ICustomerSurveyService))]
    [Register(typeof(ApplicationService), typeof(IApplicationService))]
    [Register(typeof(UIInjectionService), typeof(IUIInjectionService))]
    [Register(typeof(Authenticator), Scope.SingleInstance, typeof(IAuthenticator))]
    [Register(typeof(CreditCardService), typeof(ICreditCardService))]
    [Register(typeof(CreditCardBusinessLogic), typeof(ICreditCardBusinessLogic))]
    [Register(typeof(FavoriteOrdersService), typeof(IFavoriteOrdersService))]
    [Register(typeof(FavouriteCombosService), typeof(IFavouriteCombosService))]
    [Register(typeof(FavouriteItemService), typeof(IFavouriteItemService))]
    [Register(typeof(LoyaltyMemberService), typeof(ILoyaltyMemberService))]
    [Register(typeof(LoyaltyProductProgramService), typeof(ILoyaltyProductProgramService))]
    [Register(typeof(AccountProviderBusinessLogic), typeof(IAccountProviderBusinessLogic))]
    [Register(typeof(AccountProviderService), typeof(IAccountProviderService))]
    [Register(typeof(LoggingConfiguration), Scope.SingleInstance, typeof(ILoggingConfiguration))]
    [Register(typeof(SignWithAppleService), typeof(ISignWithAppleService))]
    [Register(typeof(ProductService), typeof(IProductService))]
    [Register(typeof(OnlineMenuService), typeof(IOnlineMenuService))]
    [Register(typeof(TagsService), typeof(ITagsService))]
    [Register(typeof(TransactionService), typeof(ITransactionService))]
    [Register(typeof(LocationImageAssignment))]
    [Register(typeof(ProductImageAssignment))]
    [Register(typeof(OnlineMenuPageImageAssignment))]
    [Register(typeof(AppCenterCrashSink), typeof(IErrorSink))]
    [Register(typeof(LoggerHelper), typeof(ILoggerHelper))]
    [Register(typeof(NorratecContextProvider), typeof(IAppContextProvider))]
    [Register(typeof(DeviceHelper), typeof(IDeviceHelper))]
    [Register(typeof(Fundamentals), Scope.SingleInstance)]
    [Register(typeof(NavigationFlowSubject), Scope.SingleInstance, typeof(INavigationFlowSubject), typeof(NavigationFlowSubject))]
    [Register(typeof(MemberSubject), Scope.SingleInstance, typeof(MemberSubject), typeof(CacheService.Abstraction.IClearCache))]
    [Register(typeof(NutritionalPreferencesService), typeof(INutritionalPreferencesService))]
    [Register(typeof(BiometricAuthenticationManager), Scope.SingleInstance, typeof(IBiometricAuthenticationManager))]
    [Register(typeof(PlatformPaymentService), typeof(IPlatformPaymentService))]
    [Register(typeof(ImageApiService), typeof(IImageApiService))]
    [Register(typeof(PromotionImageAssignment))]
    [Register(typeof(PasswordValidator))]
    [Register(typeof(MemberSignUpPolicySubject), Scope.SingleInstance)]
    [Register(typeof(MemberSignUpPolicyAssignment))]
    [Register(typeof(MemberSignUpPolicyService), typeof(IMemberSignUpPolicyService))]
    [Register(typeof(FutureOrderingBusinessLogic), typeof(IFutureOrderingBusinessLogic))]
    [Register(typeof(ClerkService), typeof(IClerkService))]
    [Register(typeof(ClerkBusinessLogic), typeof(IClerkBusinessLogic))]
    [Register(typeof(ServiceCaller), typeof(IServiceCaller))]
    [Register(typeof(OnlineOrderService), typeof(IOnlineOrderService))]
    [Register(typeof(ValidateOrderService), typeof(IValidateOrderService))]
    [Register(typeof(ProductBusinessLogic), typeof(IProductBusinessLogic))]
    [Register(typeof(AppInstanceSettings), Scope.SingleInstance, typeof(IAppInstanceSettings))]
    [Register(typeof(ConnectivityInfoProvider), Scope.SingleInstance, typeof(IConnectivityInfoProvider))]
    [Register(typeof(FlurlConfigurator), typeof(IFlurlConfigurator))]
    [Register(typeof(RetryPolicyFactoryProvider), typeof(IRetryPolicyFactoryProvider))]
    [Register(typeof(LiteDbFileLocalStorageService), typeof(IFileLocalStorageService))]
    [Register(typeof(ImageCacheService), typeof(IImageCacheService))]
    [Register(typeof(StreamRequestHandler), typeof(IStreamRequestHandler))]
    [Register(typeof(UrlSemaphoreProvider), Scope.SingleInstance)]
    [Register(typeof(ImagesMemoryCache), Scope.SingleInstance)]
    [Register(typeof(CacheService.LocalStorageService), typeof(ILocalStorageService))]
    public class NorratecFrameworkFormsModule
    {
        // AsEverythingPossible registers the existing NorratecServiceProvider.Instance under its
        // own type and every base type and interface it has, so a dependency on any of them
        // receives this same object; the container does not construct it.
        [Instance(Options.AsEverythingPossible)]
        public static NorratecServiceProvider ServiceProviderInstance => NorratecServiceProvider.Instance;

        // The default options register the Rg.Plugins.Popup singleton only under the declared
        // IPopupNavigation type.
        [Instance]
        public static IPopupNavigation PopupNavigationInstance => global::Rg.Plugins.Popup.Services.PopupNavigation.Instance;

        // CrossGeolocator.Current is handed over as is with default options, so, like the popup
        // registration above, it is resolvable only as IGeolocator.
        [Instance]
        public static IGeolocator GeolocatorInstance => CrossGeolocator.Current;

        // Each factory bridges an implementation registered with Xamarin.Forms DependencyService
        // into the container, keyed by its return type rather than its method name.
        // DependencyService.Get with its default fetch target returns one global instance per
        // interface, so the per-resolution scope governs only how often the factory runs, not
        // whether callers share the object. What a caller receives is whatever the running
        // platform registered for that interface.
        [Factory(Scope.InstancePerResolution)] protected IDeepLinksService DeepLinksServiceFactory() => DependencyService.Get<IDeepLinksService>();
        [Factory(Scope.InstancePerResolution)] protected IMapService MapServiceFactory() => DependencyService.Get<IMapService>();
        // The Apple Pay and Google Pay factories are both declared whatever the platform, so
        // resolving either depends on what the running platform registered with DependencyService.
        [Factory(Scope.InstancePerResolution)] protected IApplePayService ApplePayServiceFactory() => DependencyService.Get<IApplePayService>();
        [Factory(Scope.InstancePerResolution)] protected IGooglePayService GooglePayServiceFactory() => DependencyService.Get<IGooglePayService>();
        [Factory(Scope.InstancePerResolution)] protected IApplePushNotificationsService ApplePushNotificationsServiceFactory() => DependencyService.Get<IApplePushNotificationsService>();
        [Factory(Scope.InstancePerResolution)] protected IAndroidPushNotificationService AndroidPushNotificationServiceFactory() => DependencyService.Get<IAndroidPushNotificationService>();
        [Factory(Scope.InstancePerResolution)] protected ISystemBarService SystemBarServiceFactory() => DependencyService.Get<ISystemBarService>();
        [Factory(Scope.InstancePerResolution)] protected IStatusBarService StatusBarServiceFactory() => DependencyService.Get<IStatusBarService>();
        // Supplies the IDeviceSpecificService declared in this framework (safe-area insets, tab
        // bar height, notification state, web view cache, minimizing) from the platform's
        // DependencyService registration.
        [Factory(Scope.InstancePerResolution)] protected IDeviceSpecificService DeviceSpecificServiceFactory() => DependencyService.Get<IDeviceSpecificService>();
        [Factory(Scope.InstancePerResolution)] protected ISignWithAppleIosService SignWithAppleIosServiceFactory() => DependencyService.Get<ISignWithAppleIosService>();
        // Provides IiOSWidgetService, which is separate from the WidgetService registered as
        // IWidgetService in the attributes above; the factory's name has no effect on which type
        // it supplies.
        [Factory(Scope.InstancePerResolution)] protected IiOSWidgetService WidgetServiceFactory() => DependencyService.Get<IiOSWidgetService>();
        [Factory(Scope.InstancePerResolution)] protected IPlatformLatestVersion PlatformLatestVersionFactory() => DependencyService.Get<IPlatformLatestVersion>();
        // No Register attribute in this module provides IFirebaseAnalyticsService, so this
        // DependencyService lookup is the module's only source for it.
        [Factory(Scope.InstancePerResolution)] protected IFirebaseAnalyticsService FirebaseAnalyticsServiceFactory() => DependencyService.Get<IFirebaseAnalyticsService>();
    }
}
