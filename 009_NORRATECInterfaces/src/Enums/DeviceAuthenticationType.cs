namespace NORRATEC.Interfaces.Enums
{
    public enum DeviceAuthenticationType
    {
        /// <summary>
        /// Unavailable comes first, so it is the default value 0.
        /// </summary>
        Unavailable,
        Passcode,
        Fingerprint,
        Face,
        /// <summary>
        /// Another name for Passcode.
        /// </summary>
        Password = Passcode
    }
}
