/*
 * Stores user preferences through the cross-platform settings plugin. Each value is kept under a
 * key equal to its property's name, with a fixed default returned when nothing is saved. Every
 * persisted access goes through AppSettings, which throws PlatformNotSupportedException where the
 * plugin is unavailable. PnsIdentifier differs: it is held only in memory on this object.
 */
using System;
using NORRATEC.Interfaces;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace NORRATEC.Core.Settings {
    public class SettingsManager : ISettingsManager, IThemeSettings
    {
        private static ISettings AppSettings 
        {
            get
            {
                if (!CrossSettings.IsSupported) throw new PlatformNotSupportedException();
                return CrossSettings.Current;
            }
        }
        /// <summary>
        /// Not written to the plugin, so it starts null in each new SettingsManager and is lost
        /// with the instance.
        /// </summary>
        public object PnsIdentifier { get; set; }

        public bool IsBiometricAuthenticationEnabled
        {
            get => AppSettings.GetValueOrDefault(nameof(IsBiometricAuthenticationEnabled), false);
            set => AppSettings.AddOrUpdateValue(nameof(IsBiometricAuthenticationEnabled), value);
        }

        public bool ShowIntroductionPages
        {
            get => AppSettings.GetValueOrDefault(nameof(ShowIntroductionPages), true);
            set => AppSettings.AddOrUpdateValue(nameof(ShowIntroductionPages), value);
        }

        public bool ShowTips
        {
            get => AppSettings.GetValueOrDefault(nameof(ShowTips), true);
            set => AppSettings.AddOrUpdateValue(nameof(ShowTips), value);
        }

        public string GoogleAppKey
        {
            // The null default means a key that was never saved reads back as null.
            get => AppSettings.GetValueOrDefault(nameof(GoogleAppKey), (string)null);
            set => AppSettings.AddOrUpdateValue(nameof(GoogleAppKey), value);
        }

        public string FacebookAppKey
        {
            get => AppSettings.GetValueOrDefault(nameof(FacebookAppKey), (string)null);
            set => AppSettings.AddOrUpdateValue(nameof(FacebookAppKey), value);
        }

        public Theme AppTheme
        {
            // Stored as an int. A missing key yields Theme.Auto. An int with no matching Theme
            // member still casts without error.
            get => (Theme)AppSettings.GetValueOrDefault(nameof(AppTheme), (int)Theme.Auto);
            set => AppSettings.AddOrUpdateValue(nameof(AppTheme), (int)value);
        }
    }
}
