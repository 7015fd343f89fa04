/*
 * Flags recording whether Facebook and Firebase analytics have been initialized.
 */
namespace NORRATEC.Interfaces
{
    public interface IAppInstanceSettings
    {
        bool IsFacebookClientInitialized { get; set; }
        bool IsFirebaseAnalyticsInitialized { get; set; }
    }
}
