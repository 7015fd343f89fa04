using System;
using ApiService.Core.Authentication;
using ApiService.Core.Handlers;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using ApiService.Services;
using BusinessLogic.Interfaces;
using BusinessLogic.Services;
using CacheService;
using CacheService.Abstraction;
using Flurl.Http.Configuration;
using NORRATEC.Core.Auth;
using NORRATEC.Core.Payments;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Core.Settings;
using NORRATEC.Core.Subjects;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Tests.ApiServiceCore;
using NORRATEC.Tests.Cache;
using Plugin.Settings;
using StrongInject;
using Xamarin.Essentials;

namespace NORRATEC.Tests.Core
{
    /// <summary>
    /// The registrations NorratecFrameworkFormsModule (017) makes for the core parts, the request
    /// pipeline, the auth services and the cache, plus the auth business logic.
    /// </summary>
    [Register(typeof(AsyncHelper))]
    [Register(typeof(AuthManager), Scope.SingleInstance, typeof(IAuthManager))]
    [Register(typeof(PaymentMethodsManager), Scope.SingleInstance, typeof(IPaymentMethodsManager))]
    [Register(typeof(SettingsManager), Scope.SingleInstance, typeof(ISettingsManager), typeof(IThemeSettings))]
    [Register(typeof(PerBaseUrlFlurlClientFactory), Scope.SingleInstance, typeof(IFlurlClientFactory))]
    [Register(typeof(RequestHandler), typeof(IRequestHandler))]
    [Register(typeof(Authenticator), Scope.SingleInstance, typeof(IAuthenticator))]
    [Register(typeof(AuthService), typeof(IAuthService))]
    [Register(typeof(MemberService), typeof(IMemberService))]
    [Register(typeof(ClerkService), typeof(IClerkService))]
    [Register(typeof(AuthBusinessLogic), typeof(IAuthBusinessLogic))]
    [Register(typeof(DatabaseProvider), Scope.SingleInstance, typeof(IDatabaseProvider))]
    [Register(typeof(CacheService.CacheService), typeof(ICacheService))]
    [Register(typeof(LiteDbFileLocalStorageService), typeof(IFileLocalStorageService))]
    [Register(typeof(CacheService.LocalStorageService), typeof(ILocalStorageService))]
    [Register(typeof(MemberSubject), Scope.SingleInstance, typeof(MemberSubject), typeof(IClearCache))]
    internal partial class CoreContainer : IContainer<IAuthManager>, IContainer<IPaymentMethodsManager>,
        IContainer<ISettingsManager>, IContainer<IThemeSettings>, IContainer<IAuthBusinessLogic>,
        IContainer<IMemberService>, IContainer<IClerkService>, IContainer<ICacheService>, IContainer<MemberSubject>
    {
        [Instance] private readonly ILogger _logger;
        [Instance] private readonly IAppAuthModel _appAuthModel;
        [Instance] private readonly ISslCertificateErrorHandler _sslCertificateErrorHandler;
        [Instance] private readonly IDatabaseFilePathResolver _databaseFilePathResolver;

        public CoreContainer(ILogger logger, IAppAuthModel appAuthModel, IDatabaseFilePathResolver databaseFilePathResolver)
        {
            _logger = logger;
            _appAuthModel = appAuthModel;
            _sslCertificateErrorHandler = new TestSslCertificateErrorHandler();
            _databaseFilePathResolver = databaseFilePathResolver;
        }
    }

    /// <summary>
    /// A fresh install of the app: empty secure storage, settings and cache folder. Restart opens
    /// the container again over the same device state, as a new start of the app would.
    /// </summary>
    internal sealed class CoreApp : IDisposable
    {
        private readonly CacheFolder _folder = new CacheFolder();
        private readonly TestAppAuthModel _settings = new TestAppAuthModel();
        private CoreContainer _container;

        public CoreApp(string apiUrl = null)
        {
            SecureStorage.RemoveAll();
            CrossSettings.Current.Clear();
            if (apiUrl != null)
                _settings.ApiUrl = apiUrl;
            _container = new CoreContainer(Logger, _settings, _folder);
        }

        public TestLogger Logger { get; } = new TestLogger();

        public T Get<T>() => ((IContainer<T>)_container).Resolve().Value;

        public void Restart()
        {
            _container.Dispose();
            _container = new CoreContainer(Logger, _settings, _folder);
        }

        public void Dispose()
        {
            _container.Dispose();
            _folder.Dispose();
            SecureStorage.RemoveAll();
            CrossSettings.Current.Clear();
        }
    }
}
