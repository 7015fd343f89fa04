/*
 * Builds the wiring shared by the business-logic tests. It has a recorder for 3-D Secure page
 * requests and a StrongInject container that resolves the business-logic services from an
 * ApiPipeline's settings, auth manager and SSL handler plus a cache folder. A Shop bundles an Api
 * session, its cache and that container. A Shop handed an existing CacheFolder leaves it alive on
 * dispose, so a second Shop can reuse the first one's cache to check what was kept.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using ApiService.Core.Authentication;
using ApiService.Core.Interfaces;
using ApiService.DTO.Auth;
using ApiService.DTO.Clerks;
using BusinessLogic.Interfaces;
using BusinessLogic.Interfaces.FutureOrdering;
using BusinessLogic.Services;
using CacheService.Abstraction;
using NORRATEC.Framework.Forms;
using NORRATEC.Interfaces;
using NORRATEC.Tests.ApiServiceCore;
using NORRATEC.Tests.Cache;
using NORRATEC.Tests.Services;
using StrongInject;
using Xunit;

namespace NORRATEC.Tests.BusinessLogic
{
    /// <summary>Where the device would show the card issuer's 3-D Secure page: records the page asked for.</summary>
    internal sealed class SecurePageRecorder : ICreditCardSecureHandler
    {
        /// <summary>
        /// ConcurrentQueue keeps the requested URLs in call order and accepts enqueues from several
        /// threads.
        /// </summary>
        public ConcurrentQueue<string> Urls { get; } = new ConcurrentQueue<string>();

        /// <summary>
        /// Completes at once after recording, so a caller awaiting the secure page never waits.
        /// </summary>
        public Task HandleAsync(string url, CancellationToken cancellationToken)
        {
            Urls.Enqueue(url);
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The framework module (017) with the app's pickup settings, and the backend stand-in's URL,
    /// session and cache folder in place of the device's.
    /// </summary>
    internal partial class BusinessLogicContainer : NorratecFrameworkFormsModule, IContainer<ICreditCardBusinessLogic>, IContainer<IAccountProviderBusinessLogic>,
        IContainer<IClerkBusinessLogic>, IContainer<IProductBusinessLogic>, IContainer<IValidateOrderService>,
        IContainer<IFutureOrderingBusinessLogic>, IContainer<ICacheService>
    {
        /// <summary>
        /// The [Instance] fields are the values StrongInject hands out for their interface types.
        /// The constructor fills all of them except the future-ordering configuration, which is
        /// fixed to PickupSettings.
        /// </summary>
        [Instance] private readonly IAppAuthModel _settings;
        [Instance] private readonly IAuthManager _authManager;
        [Instance] private readonly ISslCertificateErrorHandler _sslErrorHandler;
        [Instance] private readonly ICreditCardSecureHandler _secureHandler;
        [Instance] private readonly IFutureOrderingConfiguration _futureOrderingConfiguration = new PickupSettings();
        [Instance] private readonly IDatabaseFilePathResolver _databaseFilePathResolver;

        public BusinessLogicContainer(ApiPipeline pipeline, ICreditCardSecureHandler secureHandler, IDatabaseFilePathResolver databaseFilePathResolver)
        {
            _settings = pipeline.Settings;
            _authManager = pipeline.AuthManager;
            _sslErrorHandler = pipeline.SslErrorHandler;
            _secureHandler = secureHandler;
            _databaseFilePathResolver = databaseFilePathResolver;
        }

        /// <summary>
        /// The cast picks one of the IContainer interfaces declared above. Asking for a T not
        /// listed there fails the cast at run time with InvalidCastException.
        /// </summary>
        public T Get<T>() => ((IContainer<T>)this).Resolve().Value;
    }

    /// <summary>A session with the backend stand-in, its cache folder and the business logic over both.</summary>
    internal sealed class Shop : IDisposable
    {
        /// <summary>
        /// A null apiUrl goes to Api unchanged. A null cache makes this Shop create a fresh
        /// CacheFolder and own it.
        /// </summary>
        public Shop(string apiUrl = null, CacheFolder cache = null)
        {
            Api = new Api(apiUrl);
            // Records ownership before the folder is chosen, so Dispose only disposes a folder
            // this Shop created.
            _ownsCache = cache == null;
            Cache = cache ?? new CacheFolder();
            // Property initialisers run before the constructor body, so SecurePages already exists
            // when the container is built from it.
            Container = new BusinessLogicContainer(Api.Pipeline, SecurePages, Cache);
        }

        private readonly bool _ownsCache;

        public Api Api { get; }
        public CacheFolder Cache { get; }
        public SecurePageRecorder SecurePages { get; } = new SecurePageRecorder();
        public BusinessLogicContainer Container { get; }

        /// <summary>
        /// Each access resolves the service again through the container rather than keeping one
        /// instance.
        /// </summary>
        public ICreditCardBusinessLogic Cards => Container.Get<ICreditCardBusinessLogic>();
        public IAccountProviderBusinessLogic Accounts => Container.Get<IAccountProviderBusinessLogic>();
        public IClerkBusinessLogic Clerks => Container.Get<IClerkBusinessLogic>();
        public IProductBusinessLogic Products => Container.Get<IProductBusinessLogic>();
        public IValidateOrderService OrderCheck => Container.Get<IValidateOrderService>();

        /// <summary>Logs the barista in and keeps the tokens, as the clerk app does.</summary>
        public async Task LogClerkInAsync()
        {
            var login = await Api.Auth.LoginClerkAsync(new LoginClerkRequest { Login = "ana@store.test", Password = "Clerk#2024", LoginType = ClerkLoginType.Email });
            // The login must succeed before its tokens are read, and the response code serves as
            // the failure message.
            Assert.True(login.IsSuccess, login.ResponseCode.ToString());
            // Saves the tokens in the pipeline's auth manager, which the clerk fetches in the
            // other tests need. A failed login never reaches this line because the assert above
            // throws.
            await Api.Pipeline.AuthManager.SaveAuthDataAsync(new ApiService.Core.Authentication.AuthData(login.Response.AccessToken, login.Response.RefreshToken));
        }

        public void Dispose()
        {
            // The container is always disposed. The cache is disposed only when this Shop created
            // it, so a shared folder stays usable by whoever passed it in.
            Container.Dispose();
            if (_ownsCache) Cache.Dispose();
        }
    }
}
