using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Android.App;
using Backend;
using Flurl.Http;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;
using NORRATEC.DependencyInjection;
using NORRATEC.Interfaces;
using NORRATEC.Logging;
using NORRATEC.Start;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace NORRATEC.Tests.Start
{
    /// <summary>
    /// Starts the app as its host does (MainActivity's OnCreate loads and starts the App) against
    /// the backend stand-in on a free port, with the app's data in a temp folder; records what the
    /// app logs and the paths the backend is asked for, and puts the process-wide state back.
    /// </summary>
    public abstract class AppStartTestBase : IDisposable
    {
        protected readonly ConcurrentQueue<Exception> LoggedErrors = new ConcurrentQueue<Exception>();
        protected readonly ConcurrentQueue<string> BackendRequests = new ConcurrentQueue<string>();

        private readonly string _apiUrl = Environment.GetEnvironmentVariable(AppSecrets.ApiUrlVariable);
        private readonly string _appDataDirectory = FileSystem.AppDataDirectory;
        private readonly CultureInfo _culture = CultureInfo.DefaultThreadCurrentCulture;
        private readonly CultureInfo _uiCulture = CultureInfo.DefaultThreadCurrentUICulture;
        private readonly Func<JsonSerializerSettings> _jsonDefaults = JsonConvert.DefaultSettings;
        private readonly string _folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "norratec-start-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly WebApplication _backend;
        private MainActivity _activity;

        protected Instrumentation Host { get; } = new Instrumentation();

        protected AppStartTestBase()
        {
            NorratecServiceProvider.Instance.Release();
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.Ethernet);
            FileSystem.AppDataDirectory = _folder;

            _backend = BackendServer.Build(new[] { "--urls", "http://127.0.0.1:0" });
            _backend.Use(async (context, next) =>
            {
                BackendRequests.Enqueue(context.Request.Path);
                await next();
            });
            _backend.StartAsync().GetAwaiter().GetResult();
            Environment.SetEnvironmentVariable(AppSecrets.ApiUrlVariable, BackendServer.Address(_backend) + "/api/");

            Logger.ErrorLogged += OnErrorLogged;
        }

        /// <summary>
        /// Starts the app, or starts it again after the previous start's activity was destroyed.
        /// </summary>
        protected App StartApp()
        {
            StopApp();
            _activity = new MainActivity();
            Host.CallActivityOnCreate(_activity, null);
            // The store lookup of the version check, over the Android part's, which MainActivity
            // registers and which reads play.google.com (not reachable from here).
            DependencyService.Register<IPlatformLatestVersion, InstalledLatestVersion>();
            return (App)Xamarin.Forms.Application.Current;
        }

        protected global::Android.App.Activity StartedActivity => _activity;

        protected void StopApp()
        {
            if (_activity == null)
            {
                return;
            }

            Host.CallActivityOnDestroy(_activity);
            (Xamarin.Forms.Application.Current as IDisposable)?.Dispose();
            NorratecServiceProvider.Instance.Release();
            _activity = null;
        }

        protected static T Resolve<T>() => NorratecServiceProvider.Instance.ResolveService<T>();

        protected static async Task<bool> EventuallyAsync(Func<bool> condition, int timeoutMilliseconds = 10000)
        {
            var stopwatch = Stopwatch.StartNew();
            while (!condition())
            {
                if (stopwatch.ElapsedMilliseconds > timeoutMilliseconds)
                    return false;

                await Task.Delay(20);
            }

            return true;
        }

        private void OnErrorLogged(object sender, ErrorEventArgs e) => LoggedErrors.Enqueue(e.GetException());

        public void Dispose()
        {
            StopApp();
            Logger.ErrorLogged -= OnErrorLogged;
            Instrumentation.ResetDevice();
            Connectivity.SetNetworkAccess(NetworkAccess.Internet, ConnectionProfile.Ethernet);
            Environment.SetEnvironmentVariable(AppSecrets.ApiUrlVariable, _apiUrl);
            FileSystem.AppDataDirectory = _appDataDirectory;
            CultureInfo.DefaultThreadCurrentCulture = _culture;
            CultureInfo.DefaultThreadCurrentUICulture = _uiCulture;
            JsonConvert.DefaultSettings = _jsonDefaults;
            FlurlHttp.GlobalSettings.ResetDefaults();
            _backend.DisposeAsync().AsTask().GetAwaiter().GetResult();
            try
            {
                Directory.Delete(_folder, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// The installed app and its store listing are both at the backend's minimum version, so the
    /// version check asks for no update.
    /// </summary>
    public sealed class InstalledLatestVersion : IPlatformLatestVersion
    {
        public string InstalledVersion => "1.0.0";

        public string StoreCountryIso2Code { get; set; }

        public Task<bool> IsUsingLatestVersionAsync() => Task.FromResult(true);

        public Task<string> GetLatestStoreVersionAsync() => Task.FromResult(InstalledVersion);

        public Task OpenStoreAsync() => Task.CompletedTask;
    }
}
