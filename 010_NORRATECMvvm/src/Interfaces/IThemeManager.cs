using System;
using NORRATEC.Mvvm.Interfaces.Enums;
using NORRATEC.Mvvm.NorratecEventArgs;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Keeps the current theme and raises OnThemeChanged when it changes.
    /// </summary>
    public interface IThemeManager
    {
        /// <summary>
        /// Event raised when theme changed
        /// </summary>
        event EventHandler<ThemeChangedEventArgs> OnThemeChanged;

        /// <summary>
        /// Current app theme
        /// </summary>
        Theme AppTheme { get; }

        /// <summary>
        /// Initialize the app theme
        /// </summary>
        void Initialize<TLight, TDark>(Color? lightThemeStatusBarColor, Color? darkThemeStatusBarColor)
            where TLight : ResourceDictionary
            where TDark : ResourceDictionary;

        /// <summary>
        /// Set a specific theme
        /// </summary>
        void SetTheme(Theme theme);
    }
}
