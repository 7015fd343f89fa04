/*
 * Plain settable flags recording whether the Facebook client and Firebase Analytics have been
 * initialized.
 */
using NORRATEC.Interfaces;

namespace NORRATEC.Services
{
    public class AppInstanceSettings : IAppInstanceSettings
    {
        public bool IsFacebookClientInitialized { get; set; }
        public bool IsFirebaseAnalyticsInitialized { get; set; }
    }
}
