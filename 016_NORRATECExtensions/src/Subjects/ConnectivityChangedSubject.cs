/*
 * Publishes each device connectivity change as an OnNext value. The constructor subscribes to the
 * static Connectivity.ConnectivityChanged event and Dispose(true) unsubscribes; without that, the
 * static event keeps the subject alive and still pushing values.
 */
using System;
using Xamarin.Essentials;

namespace NORRATEC.Extensions.Subjects
{
    /// <summary>
    /// Forwards every connectivity change of the device.
    /// </summary>
    public class ConnectivityChangedSubject : NorratecSubject<ConnectivityChangedEventArgs>
    {
        public ConnectivityChangedSubject()
        {
            Connectivity.ConnectivityChanged += OnConnectivityChanged;
        }

        private void OnConnectivityChanged(object sender, ConnectivityChangedEventArgs e)
        {
            OnNext(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                Connectivity.ConnectivityChanged -= OnConnectivityChanged;
            }

            base.Dispose(disposing);
        }
    }
}
