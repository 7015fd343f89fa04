namespace NORRATEC.Mvvm.Enums
{
    /// <summary>
    /// Type of the sign in with apple button.
    /// </summary>
    public enum SignWithAppleButtonType
    {
        /// <summary>
        /// Sign in button type.
        /// </summary>
        SignIn = 0,

        /// <summary>
        /// Continue button type.
        /// </summary>
        Continue = 1,

        /// <summary>
        /// Sign Up button type.
        /// </summary>
        SignUp = 2
    }
}
