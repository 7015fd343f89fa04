using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Null color keeps the platform's default bar color.
    /// </summary>
    public interface IThemeService
    {
        /// <summary>
        /// Change the system status bar theme to a light color
        /// </summary>
        void SetLightStatusBarTheme(Color? statusBarColor = null);

        /// <summary>
        /// Change the system status bar theme to a dark color
        /// </summary>
        void SetDarkStatusBarTheme(Color? statusBarColor = null);
    }
}
