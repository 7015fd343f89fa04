namespace NORRATEC.Mvvm.Enums
{
    /// <summary>
    /// Various signin in with apple credential states. Indicates to the user id whether the user had signed in with same credentials before.
    /// </summary>
    public enum SignWithAppleCredentialState
    {
        /// <summary>
        /// State that is unknown.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// State that indicates the credentials of the user have been authorized before.
        /// </summary>
        Authorized = 1,

        /// <summary>
        /// State that indicates the credentials of the user have been revoked.
        /// </summary>
        Revoked = 2,

        /// <summary>
        /// State that indicates the credentials of the user cannot be found.
        /// </summary>
        NotFound = 3,

        /// <summary>
        /// State that indicates the credentials of the user have been transferred. Mostly occures due to backup restoration etc.
        /// </summary>
        Transferred = 4
    }
}
