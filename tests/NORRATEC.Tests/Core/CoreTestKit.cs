/*
 * Builds the app's core services for tests and keeps them over a test device state. CoreContainer
 * is a StrongInject container built on the framework module; it resolves auth, payment methods,
 * settings, theme, member, clerk, cache and the member subject from four instances it is given.
 * CoreApp points the Xamarin.Essentials app data directory at a cache folder and builds the
 * container over one logger, settings object and folder. Restart replaces only the container, and
 * Dispose puts the directory back.
 */
using System;
using ApiService.Core.Authentication;
using ApiService.Core.Interfaces;
using ApiService.Interfaces;
using BusinessLogic.Interfaces;
using BusinessLogic.Services;
using CacheService.Abstraction;
using NORRATEC.Core.Payments.Abstraction;
using NORRATEC.Core.Subjects;
using NORRATEC.Framework.Forms;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Tests.ApiServiceCore;
using NORRATEC.Tests.Cache;
using StrongInject;
using Xamarin.Essentials;

namespace NORRATEC.Tests.Core
{
    /// <summary>
    /// The framework module (017) with the app's auth settings, the test logger and cache folder in
    /// place of the device ones.
    /// </summary>
    internal partial class CoreContainer : NorratecFrameworkFormsModule, IContainer<IAuthManager>, IContainer<IPaymentMethodsManager>,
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
            // The SSL handler is the one instance built here and not passed in.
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
        /// <summary>
        /// Read before the constructor replaces it, so Dispose can put the process-wide value back.
        /// </summary>
        private readonly string _appDataDirectory = FileSystem.AppDataDirectory;
        private CoreContainer _container;

        public CoreApp(string apiUrl = null)
        {
            // Set before the container exists, so services it builds find the cache folder as app
            // data.
            FileSystem.AppDataDirectory = _folder.GetDatabasesFolderPath();
            if (apiUrl != null)
                _settings.ApiUrl = apiUrl;
            _container = new CoreContainer(Logger, _settings, _folder);
        }

        public TestLogger Logger { get; } = new TestLogger();

        /// <summary>
        /// Works only for types CoreContainer lists as IContainer&lt;T&gt;; any other T throws
        /// InvalidCastException at the cast.
        /// </summary>
        public T Get<T>() => ((IContainer<T>)_container).Resolve().Value;

        public void Restart()
        {
            // Only the container is replaced; the same logger, settings and folder carry the state
            // into the new one.
            _container.Dispose();
            _container = new CoreContainer(Logger, _settings, _folder);
        }

        public void Dispose()
        {
            // The container goes before the folder its services use.
            _container.Dispose();
            _folder.Dispose();
            FileSystem.AppDataDirectory = _appDataDirectory;
        }
    }
}
