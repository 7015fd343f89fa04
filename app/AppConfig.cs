/*
 * A sealed app configuration that only forwards the app secrets, the push-notification handler and
 * the Flurl configurator to AppConfigBase.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Interfaces;
using NORRATEC.Core;
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Start
{
    public sealed class AppConfig : AppConfigBase
    {
        public AppConfig(IAppSecrets appSecrets, IPushNotificationsHandler pushNotificationsHandler, IFlurlConfigurator flurlConfigurator)
            : base(appSecrets, pushNotificationsHandler, flurlConfigurator)
        {
        }
    }
}
