using System;
using ApiService.Core.Authentication.Abstraction;

namespace NORRATEC.Start
{
    /// <summary>
    /// The app's connection and service keys. The API base URL is a setting: the environment
    /// variable NORRATEC_API_URL, else http://127.0.0.1:5080/api/. The other keys are empty here:
    /// no certificate pinning, proxy, notification hub or crash reporting account.
    /// </summary>
    public sealed class AppSecrets : IAppSecrets
    {
        public const string ApiUrlVariable = "NORRATEC_API_URL";
        public const string DefaultApiUrl = "http://127.0.0.1:5080/api/";

        public string ApiUrl { get; } = Environment.GetEnvironmentVariable(ApiUrlVariable) is string url && url.Length > 0 ? url : DefaultApiUrl;

        public string ApiKey => string.Empty;

        public string ApiSslPublicKey => string.Empty;

        public string FallbackApiSslPublicKey => string.Empty;

        public string ProxyHost => null;

        public string ProxyPort => null;

        public string NotificationHubConnectionString => string.Empty;

        public string NotificationHubAppIdentifier => string.Empty;

        public string AppCenterAndroidSecretKey => string.Empty;

        public string AppCenterIOSSecretKey => string.Empty;

        public bool IsAnalyticsEnabled => true;
    }
}
