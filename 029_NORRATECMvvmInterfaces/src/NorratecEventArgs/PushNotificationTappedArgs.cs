using System;
using NORRATEC.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.NorratecEventArgs
{
    /// <summary>
    /// The user opened the app from a push notification.
    /// </summary>
    public class PushNotificationTappedArgs : EventArgs
    {
        public PushNotificationTappedArgs(IPushNotification pushNotification)
        {
            PushNotification = pushNotification;
        }

        public IPushNotification PushNotification { get; }
    }
}
