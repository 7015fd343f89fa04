using System;
using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Mvvm.NorratecEventArgs
{
    /// <summary>
    /// The app's theme changed to Theme.
    /// </summary>
    public class ThemeChangedEventArgs : EventArgs
    {
        public ThemeChangedEventArgs(Theme theme)
        {
            Theme = theme;
        }

        public Theme Theme { get; }
    }
}
