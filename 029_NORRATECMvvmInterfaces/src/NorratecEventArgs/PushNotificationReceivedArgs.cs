using System;
using NORRATEC.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.NorratecEventArgs
{
    /// <summary>
    /// A push notification arrived while the app runs.
    /// </summary>
    public class PushNotificationReceivedArgs : EventArgs
    {
        public PushNotificationReceivedArgs(IPushNotification pushNotification)
        {
            PushNotification = pushNotification;
        }

        public IPushNotification PushNotification { get; }
    }
}
