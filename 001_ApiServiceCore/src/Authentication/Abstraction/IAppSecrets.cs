/*
 * Adds notification hub settings, per-platform secret keys and an analytics switch to the app auth
 * model.
 */
namespace ApiService.Core.Authentication.Abstraction
{
    public interface IAppSecrets : IAppAuthModel
    {
        string NotificationHubConnectionString { get; }

        string NotificationHubAppIdentifier { get; }

        string AppCenterAndroidSecretKey { get; }

        string AppCenterIOSSecretKey { get; }

        bool IsAnalyticsEnabled { get; }
    }
}
