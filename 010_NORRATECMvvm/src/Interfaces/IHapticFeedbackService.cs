/*
 * Runs haptic feedback of a given success, warning or error kind.
 */
using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IHapticFeedbackService
	{
		void RunFeedback(HapticType hapticType);
	}
}
