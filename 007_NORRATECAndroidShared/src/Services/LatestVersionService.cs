/*
 * Compares the installed app version with the one shown on its Google Play page, and opens the
 * store listing. The store version comes from downloading the page in English and matching the
 * text after the Current Version label with a regular expression, so a change in the page markup
 * makes the lookup throw. Errors are rethrown wrapped with the package name.
 */
using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Net;
using Android.Runtime;
using NORRATEC.Interfaces;

namespace NORRATEC.Android.Shared.Services
{
    public class LatestVersionService : IPlatformLatestVersion
    {
        private readonly string _packageName;

        private readonly HttpClient _httpClient;

        public LatestVersionService()
        {
            _httpClient = new HttpClient();
            _packageName = Application.Context.PackageName;
        }

        public string InstalledVersion
        {
            get => Application.Context.PackageManager
                .GetPackageInfo(Application.Context.PackageName, 0)
                .VersionName;
        }

        public string StoreCountryIso2Code { get; set; }

        /// <summary>
        /// Captures the text after the Current Version label and the tags that follow it, up to the
        /// next tag; for "...&lt;span class=x&gt;1.2.3&lt;/span&gt;..." it yields 1.2.3.
        /// </summary>
        readonly Regex _versionRegex = new Regex(
            "<div[^>]*>Current Version</div><span[^>]*><div[^>]*><span[^>]*>(.*?)<",
            RegexOptions.Compiled);

        public async Task<string> GetLatestStoreVersionAsync()
        {
            try
            {
                return await GetStoreVersionAsync();
            }
            catch (Exception e)
            {
                throw new Exception("Error getting latest store version for " + _packageName + ".", e);
            }
        }

        public async Task<bool> IsUsingLatestVersionAsync()
        {
            Version storeVersion = null;
            Version currentVersion = null;
            try
            {
                var latestStoreVersion = await GetStoreVersionAsync();
                storeVersion = new Version(latestStoreVersion);
                currentVersion = new Version(InstalledVersion);

                // Only exact equality counts, so a store version above or below the installed one
                // both give false; Version("1.2") also differs from Version("1.2.0"), since one
                // has no build part.
                return currentVersion == storeVersion;
            }
            catch (Exception e)
            {
                // A version left null in the message shows which step failed: the store lookup,
                // the store parsing or the installed parsing.
                throw new Exception($"Error comparing current app version number with latest. Bundle version={currentVersion} and store version={storeVersion}.", e);
            }
        }

        public async Task OpenStoreAsync()
        {
            try
            {
                var uri = global::Android.Net.Uri.Parse("market://details?id=" + _packageName);

                var intent = new Intent(Intent.ActionView, uri);
                // Setting the package keeps the market link inside the Play Store app; if no
                // activity can handle it, the web page is opened instead.
                intent.SetPackage("com.android.vending");
                intent.SetFlags(ActivityFlags.NewTask);

                Application.Context.StartActivity(intent);
            }
            catch (ActivityNotFoundException)
            {
                var uri = global::Android.Net.Uri.Parse("https://play.google.com/store/apps/details?id=" + _packageName);

                var intent = new Intent(Intent.ActionView, uri);
                // NewTask here too: it is started from the application context.
                intent.SetFlags(ActivityFlags.NewTask);
                Application.Context.StartActivity(intent);
            }
            catch (Exception e)
            {
                // Failures in the fallback start above are not caught by this clause, because it
                // only covers the try block.
                throw new Exception("Unable to find " + _packageName + " in Google Play Store.", e);
            }
            finally
            {
                await Task.CompletedTask;
            }
        }

        private async Task<string> GetStoreVersionAsync()
        {
            var response = await _httpClient.GetAsync(
                $"https://play.google.com/store/apps/details?id={_packageName}&hl=en");

            var appPageSource = await response.Content.ReadAsStringAsync();

            var match = _versionRegex.Match(appPageSource);
            var versionGroup = match.Groups[1];

            if (versionGroup.Success)
            {
                return versionGroup.Value.Trim();
            }

            throw new Exception("Error getting latest store version number for " + _packageName + ".");
        }
    }
}
