using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Interfaces;
using NORRATEC.Interfaces.Models;

namespace NORRATEC.Start
{
    /// <summary>
    /// The Facebook app id is the app setting FacebookAppKey; without one, Facebook sign-in is not
    /// offered.
    /// </summary>
    public sealed class FacebookSettingsProvider : IFacebookSettingsProvider
    {
        private readonly ISettingsManager _settingsManager;

        public FacebookSettingsProvider(ISettingsManager settingsManager)
        {
            _settingsManager = settingsManager;
        }

        public Task<FacebookSettings> GetSettingsAsync(CancellationToken cancellationToken)
        {
            return Task.FromResult(int.TryParse(_settingsManager.FacebookAppKey, out var appId)
                ? new FacebookSettings(appId)
                : default);
        }
    }
}
