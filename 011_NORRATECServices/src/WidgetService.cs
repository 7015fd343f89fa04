/*
 * Forwards widget member data to the iOS widget service when one is injected; with none, both
 * calls do nothing. Errors while saving are logged and swallowed, while removal errors reach the
 * caller.
 */
using System;
using System.Threading.Tasks;
using NORRATEC.Logging.Abstractions;
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Services
{
    public class WidgetService : IWidgetService
    {
        private readonly ILogger _logger;
        private readonly IiOSWidgetService _widgetService;

        public WidgetService(ILogger logger, IiOSWidgetService widgetService)
        {
            _logger = logger;
            _widgetService = widgetService;
        }

        public async Task SaveMemberDataAsync(string qrCodeUrl)
        {
            try
            {
                if (_widgetService != null)
                {
                    await _widgetService.SaveMemberDataAsync(qrCodeUrl);
                }
            }
            catch (Exception e)
            {
                _logger.Log(e);
            }
        }

        public void RemoveMemberData()
        {
            _widgetService?.RemoveMemberData();
        }
    }
}
