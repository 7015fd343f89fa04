using CacheService.Abstraction;
using Flurl.Http.Configuration;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Core.Subjects;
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
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Subjects;
using NORRATEC.Services;
using NORRATEC.Services.Helpers;
using NORRATEC.Services.Subjects;
using StrongInject;
using Xamarin.Forms;
using ApiService.Interfaces;
using ApiService.Common.Interfaces;
using ApiService.Core.Interfaces;
using ApiService.Core.Authentication;
using ApiService.Services.Subjects;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Interfaces;
using ApiService.Services.Assignments;
using ApiService.Core.Authentication.Abstraction;
using NORRATEC.Framework.Forms;

namespace NORRATEC.Start
{
    /// <summary>
    /// The app's container: the framework module's registrations (inherited, so its protected
    /// factories count) with the app's own, and the pages the app navigates to.
    /// </summary>
    [Register(typeof(AppConfig), Scope.SingleInstance)]
    [Register(typeof(AppSecrets), Scope.SingleInstance, typeof(IAppSecrets), typeof(IAppAuthModel))]
    [Register(typeof(SslCertificateErrorHandler), typeof(ISslCertificateErrorHandler))]
    [Register(typeof(CreditCardSecureHandler), typeof(ICreditCardSecureHandler))]
    [Register(typeof(FacebookSettingsProvider), typeof(IFacebookSettingsProvider))]
    [Register(typeof(BiometricAuthenticationConfig), typeof(IBiometricAuthenticationManagerConfig))]
    [Register(typeof(FutureOrderingConfiguration), Scope.SingleInstance, typeof(IFutureOrderingConfiguration))]
    [Register(typeof(GooglePayConfiguration), Scope.SingleInstance, typeof(IGooglePayConfiguration))]
    [Register(typeof(StartViewModel))]
    [Register(typeof(StartPage))]
    public partial class AppContainer : NorratecFrameworkFormsModule,
        IContainer<AppConfig>,
        IContainer<IAppSecrets>,
        IContainer<StartPage>,
        // every service the module registers
        IContainer<NORRATEC.Logging.Abstractions.ILogger>,
        IContainer<INorratecDispatcher>,
        IContainer<AsyncHelper>,
        IContainer<DeviceHelper>,
        IContainer<IRouteService>,
        IContainer<IPlatformInfoService>,
        IContainer<IShellNavigationService>,
        IContainer<IViewModelService>,
        IContainer<INavigationService>,
        IContainer<IPopupService>,
        IContainer<PopupSemaphoresProvider>,
        IContainer<IGeoLocationService>,
        IContainer<IAuthManager>,
        IContainer<Core.Payments.Abstraction.IPaymentMethodsManager>,
        IContainer<ISettingsManager>,
        IContainer<IThemeSettings>,
        IContainer<IDatabaseFilePathResolver>,
        IContainer<global::NORRATEC.Interfaces.ILocalFileService>,
        IContainer<IDatabaseProvider>,
        IContainer<ICacheService>,
        IContainer<IFlurlClientFactory>,
        IContainer<ShellViewModelCreatedSubject>,
        IContainer<PositionChangedSubject>,
        IContainer<ConnectivityChangedSubject>,
        IContainer<LocationImageSubject>,
        IContainer<PromotionImageSubject>,
        IContainer<ProductImageSubject>,
        IContainer<OnlineMenuItemImageSubject>,
        IContainer<OnlineMenuPageImageSubject>,
        IContainer<LocationPermissionGrantedSubject>,
        IContainer<BiometricAuthenticationFinishedSubject>,
        IContainer<IFacebookEventLogger>,
        IContainer<INorratecAnalyticsService>,
        IContainer<IFacebookLoginService>,
        IContainer<IImageService>,
        IContainer<IExternalBrowserService>,
        IContainer<IRequestHandler>,
        IContainer<IServiceAssignmentSemaphoreProvider>,
        IContainer<ILocationService>,
        IContainer<IPushNotificationsHandler>,
        IContainer<IMobileNotificationService>,
        IContainer<IMemberService>,
        IContainer<ILoyaltyAppService>,
        IContainer<IAuthService>,
        IContainer<IMenuFlowService>,
        IContainer<ICustomerSurveyService>,
        IContainer<IApplicationService>,
        IContainer<IUIInjectionService>,
        IContainer<IAuthenticator>,
        IContainer<ICreditCardService>,
        IContainer<ICreditCardBusinessLogic>,
        IContainer<IFavoriteOrdersService>,
        IContainer<IFavouriteCombosService>,
        IContainer<IFavouriteItemService>,
        IContainer<ILoyaltyMemberService>,
        IContainer<ILoyaltyProductProgramService>,
        IContainer<IAccountProviderBusinessLogic>,
        IContainer<IAccountProviderService>,
        IContainer<ILoggingConfiguration>,
        IContainer<ISignWithAppleService>,
        IContainer<IProductService>,
        IContainer<IOnlineMenuService>,
        IContainer<ITagsService>,
        IContainer<ITransactionService>,
        IContainer<LocationImageAssignment>,
        IContainer<ProductImageAssignment>,
        IContainer<OnlineMenuPageImageAssignment>,
        IContainer<IErrorSink>,
        IContainer<ILoggerHelper>,
        IContainer<IAppContextProvider>,
        IContainer<IDeviceHelper>,
        IContainer<Fundamentals>,
        IContainer<INavigationFlowSubject>,
        IContainer<NavigationFlowSubject>,
        IContainer<MemberSubject>,
        IContainer<CacheService.Abstraction.IClearCache>,
        IContainer<INutritionalPreferencesService>,
        IContainer<IBiometricAuthenticationManager>,
        IContainer<IPlatformPaymentService>,
        IContainer<IImageApiService>,
        IContainer<PromotionImageAssignment>,
        IContainer<PasswordValidator>,
        IContainer<MemberSignUpPolicySubject>,
        IContainer<MemberSignUpPolicyAssignment>,
        IContainer<IMemberSignUpPolicyService>,
        IContainer<IFutureOrderingBusinessLogic>,
        IContainer<IClerkService>,
        IContainer<IClerkBusinessLogic>,
        IContainer<IServiceCaller>,
        IContainer<IOnlineOrderService>,
        IContainer<IProductBusinessLogic>,
        IContainer<IAppInstanceSettings>,
        IContainer<IConnectivityInfoProvider>,
        IContainer<IFlurlConfigurator>,
        IContainer<IRetryPolicyFactoryProvider>,
        IContainer<IFileLocalStorageService>,
        IContainer<IImageCacheService>,
        IContainer<IStreamRequestHandler>,
        IContainer<UrlSemaphoreProvider>,
        IContainer<ImagesMemoryCache>,
        IContainer<ILocalStorageService>,
        IContainer<IDeepLinksService>,
        IContainer<IMapService>,
        IContainer<IApplePayService>,
        IContainer<IGooglePayService>,
        IContainer<IApplePushNotificationsService>,
        IContainer<IAndroidPushNotificationService>,
        IContainer<ISystemBarService>,
        IContainer<IStatusBarService>,
        IContainer<IDeviceSpecificService>,
        IContainer<ISignWithAppleIosService>,
        IContainer<IiOSWidgetService>,
        IContainer<IPlatformLatestVersion>,
        IContainer<IFirebaseAnalyticsService>,
        IContainer<IAuthBusinessLogic>,
        IContainer<IValidateOrderService>,
        IContainer<ILocationsBusinessLogicService>,
        IContainer<ITaguchiService>,
        IContainer<ICalendarService>,
        IContainer<IHapticFeedbackService>,
        IContainer<IWidgetService>,
        // what the Android services resolve through the service locator
        IContainer<IGooglePayConfiguration>
    {
        // The Android part registers the native Facebook event logger with the DependencyService,
        // as it does the module's platform services.
        [Factory(Scope.InstancePerResolution)] protected INativeFacebookEventLogger NativeFacebookEventLoggerFactory() => DependencyService.Get<INativeFacebookEventLogger>();
    }
}
