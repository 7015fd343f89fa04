using NORRATEC.Mvvm.Enums;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Stores the theme chosen for the app.
    /// </summary>
    public interface IThemeSettings
    {
        Theme AppTheme { get; set; }
    }
}
