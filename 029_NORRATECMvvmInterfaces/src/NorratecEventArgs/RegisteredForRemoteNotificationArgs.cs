using System;

namespace NORRATEC.Mvvm.Interfaces.NorratecEventArgs
{
    /// <summary>
    /// The device was registered with the notification hub.
    /// </summary>
    public class RegisteredForRemoteNotificationArgs : EventArgs
    {
        /// <summary>
        /// The platform's handle: the PNS handle string on Android, the device token on iOS; may
        /// be null.
        /// </summary>
        public RegisteredForRemoteNotificationArgs(object pnsIdentifier)
        {
            PnsIdentifer = pnsIdentifier;
        }

        public object PnsIdentifer { get; }
    }
}
