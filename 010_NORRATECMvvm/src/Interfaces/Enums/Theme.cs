namespace NORRATEC.Mvvm.Interfaces.Enums
{
    /// <summary>
    /// The app's color theme.
    /// </summary>
    public enum Theme
    {
        Light, Dark,

        /// <summary>
        /// Follows the device's light or dark setting.
        /// </summary>
        Auto

    }
}
