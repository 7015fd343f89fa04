/*
 * Declares the same RunFeedback signature as IHapticFeedbackService, under a separate interface.
 */
using NORRATEC.Mvvm.Interfaces.Enums;

namespace NORRATEC.Mvvm.Interfaces
{
	public interface IHapticService
	{
		void RunFeedback(HapticType hapticType);
	}
}
