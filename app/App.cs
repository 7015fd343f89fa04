/*
 * Builds the app on the shared NorratecServiceProvider instance, with StartPage and StartViewModel
 * passed to InitializeNavigation.
 */
using NORRATEC.Core;
using NORRATEC.DependencyInjection;

namespace NORRATEC.Start
{
    public class App : NorratecApplicationBase<AppContainer, AppConfig>
    {
        public App() : base(NorratecServiceProvider.Instance)
        {
            InitializeNavigation<StartPage, StartViewModel>();
        }

        protected override void ComponentInitialization()
        {
        }
    }
}
