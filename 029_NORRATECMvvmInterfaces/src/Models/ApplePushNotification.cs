using NORRATEC.Interfaces;

namespace NORRATEC.Mvvm.Interfaces.Models
{
    /// <summary>
    /// An APNs notification as the iOS app receives it.
    /// </summary>
    public class ApplePushNotification : IPushNotification
    {
        public ApplePushNotification(object payload)
        {
            Payload = payload;
        }

        /// <summary>
        /// The notification's user info dictionary.
        /// </summary>
        public object Payload { get; }
    }
}
