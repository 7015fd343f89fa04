/*
 * Three haptic feedback kinds, success, warning and error, numbered zero to two.
 */
namespace NORRATEC.Mvvm.Interfaces.Enums
{
	public enum HapticType
	{
		Success, Warning, Error

	}
}
