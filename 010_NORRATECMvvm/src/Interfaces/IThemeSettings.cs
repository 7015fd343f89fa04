/*
 * Holds the chosen app theme as a readable and writable value, which can be Auto.
 */
using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Mvvm.Interfaces
{
    public interface IThemeSettings
    {
        Theme AppTheme { get; set; }
    }
}
