namespace NORRATEC.Mvvm.Enums
{
    /// <summary>
    /// Type of the sign in with apple button style.
    /// </summary>
    public enum SignWithAppleButtonStyle
    {
        /// <summary>
        /// Style where button is black.
        /// </summary>
        Black = 0,

        /// <summary>
        /// Style where button is white.
        /// </summary>
        White = 1,

        /// <summary>
        /// Style where button is white with black outline.
        /// </summary>
        WhiteOutline = 2
    }
}
