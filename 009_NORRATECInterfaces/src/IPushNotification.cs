/*
 * A push notification exposing its payload as an untyped object.
 */
namespace NORRATEC.Interfaces
{
    public interface IPushNotification
    {
        object Payload { get; }
    }
}
