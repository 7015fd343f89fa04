/*
 * InitAsync takes an organization id, domain and subscribed email and returns a bool. The other
 * methods log app-open and push-opened events, plus three model-typed events chosen by overload.
 */
using System.Threading.Tasks;
using NORRATEC.Interfaces.Models.TaguchiModels;

namespace NORRATEC.Interfaces
{
    public interface ITaguchiService
    {
        Task<bool> InitAsync(int organizationId, string domain, string subscribedEmail);
        Task LogAppOpenedEventAsync();
        Task LogPushNotificationOpenedEventAsync();
        Task LogEventAsync(TaguchiOpenedViewEventModel eventModel);
        Task LogEventAsync(TaguchiAbandonmentCartEventModel eventModel);
        Task LogEventAsync(TaguchiLocationViewOpenedEventModel eventModel);
    }
}
