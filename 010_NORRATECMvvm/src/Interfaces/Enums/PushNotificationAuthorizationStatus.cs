/*
 * Authorization states numbered from one, so the zero default matches no member.
 */
namespace NORRATEC.Mvvm.Interfaces.Enums
{
	public enum PushNotificationAuthorizationStatus
	{
		Denied = 1,
		Authorized = 2,
		Unknown = 3
	}
}
