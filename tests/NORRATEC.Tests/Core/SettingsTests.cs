/*
 * Checks the settings manager the app container hands out. It answers for both the settings and
 * theme interfaces and starts from fixed defaults. A freshly built manager reads back what an
 * earlier one set, except the PNS identifier, which only the instance that set it returns.
 */
using System;
using NORRATEC.Core.Settings;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Tests.Foundation;
using Xunit;

namespace NORRATEC.Tests.Core
{
    [Collection(ProcessWideStateCollection.Name)]
    public sealed class SettingsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so every test gets its own app
        /// and Dispose runs after each one.
        /// </summary>
        private readonly CoreApp _app = new CoreApp();

        public void Dispose() => _app.Dispose();

        [Fact]
        public void Settings_start_from_their_defaults_and_keep_what_is_set()
        {
            var settings = (SettingsManager)_app.Get<ISettingsManager>();
            Assert.Same(settings, _app.Get<IThemeSettings>());
            Assert.Equal((false, true, true, null, null, Theme.Auto),
                (settings.IsBiometricAuthenticationEnabled, settings.ShowIntroductionPages, settings.ShowTips, settings.GoogleAppKey, settings.FacebookAppKey, settings.AppTheme));

            settings.IsBiometricAuthenticationEnabled = true;
            settings.ShowIntroductionPages = false;
            settings.ShowTips = false;
            settings.GoogleAppKey = "google-key";
            settings.FacebookAppKey = "facebook-key";
            settings.AppTheme = Theme.Dark;
            settings.PnsIdentifier = "pns-handle";

            var again = new SettingsManager();
            Assert.Equal((true, false, false, "google-key", "facebook-key", Theme.Dark),
                (again.IsBiometricAuthenticationEnabled, again.ShowIntroductionPages, again.ShowTips, again.GoogleAppKey, again.FacebookAppKey, again.AppTheme));
            Assert.Equal("pns-handle", settings.PnsIdentifier);
            Assert.Null(again.PnsIdentifier);
        }

        [Fact]
        public void The_light_theme_is_kept_and_not_read_as_the_default()
        {
            var settings = _app.Get<IThemeSettings>();

            settings.AppTheme = Theme.Light;

            // Light is set here, away from the Auto default, so a read that fell back to Auto
            // would fail.
            Assert.Equal(Theme.Light, new SettingsManager().AppTheme);
        }
    }
}
