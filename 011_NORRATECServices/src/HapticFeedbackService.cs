/*
 * Forwards haptic feedback requests to a platform haptic service resolved once, as a global
 * instance, from the Xamarin.Forms dependency service.
 */
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Interfaces.Enums;
using Xamarin.Forms;

namespace NORRATEC.Services
{
    public class HapticFeedbackService : IHapticFeedbackService
    {
        private readonly IHapticService _hapticService;
        public HapticFeedbackService()
        {
            _hapticService = DependencyService.Resolve<IHapticService>(DependencyFetchTarget.GlobalInstance);
        }

        public void RunFeedback(HapticType hapticType)
        {
            // When no service was resolved, feedback is silently skipped.
            _hapticService?.RunFeedback(hapticType);
        }
    }
}
