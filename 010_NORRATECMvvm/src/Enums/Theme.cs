namespace NORRATEC.Mvvm.Enums
{
    /// <summary>
    /// The app's color theme.
    /// </summary>
    public enum Theme
    {
        Light, Dark

    }
}
