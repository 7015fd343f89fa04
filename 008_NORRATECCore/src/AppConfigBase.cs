/*
 * Keeps the app's secrets, push-notification handler and Flurl configurator, and offers two
 * separate start-up steps. One step configures Flurl. The other passes the notification hub
 * connection string and app identifier from the secrets to the push handler.
 */
using ApiService.Core.Authentication.Abstraction;
using ApiService.Core.Interfaces;
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Core
{
    public abstract class AppConfigBase
    {
        private readonly IAppSecrets _appSecrets;
        private readonly IPushNotificationsHandler _pushNotificationsHandler;
        private readonly IFlurlConfigurator _flurlConfigurator;

        protected AppConfigBase(IAppSecrets appSecrets, IPushNotificationsHandler pushNotificationsHandler,
            IFlurlConfigurator flurlConfigurator)
        {
            _appSecrets = appSecrets;
            _pushNotificationsHandler = pushNotificationsHandler;
            _flurlConfigurator = flurlConfigurator;
        }

        public void InitializeApp() => _flurlConfigurator.Configure();

        /// <summary>
        /// Virtual so a derived config can replace push setup. The base reads both hub values from
        /// the secrets when this runs, not at construction.
        /// </summary>
        public virtual void InitializePushNotificationsHandler()
        {
            _pushNotificationsHandler.Initialize(_appSecrets.NotificationHubConnectionString, _appSecrets.NotificationHubAppIdentifier);
        }
    }
}
