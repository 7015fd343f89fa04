/*
 * Opens absolute URLs in the system-preferred browser through Xamarin.Essentials, optionally
 * tinting the browser controls. The call is marshalled to the main thread, and any failure is
 * logged rather than thrown.
 */
using NORRATEC.Extensions.Interfaces;
using NORRATEC.Interfaces;
using NORRATEC.Logging.Abstractions;
using System;
using System.Drawing;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace NORRATEC.Services
{
    public class ExternalBrowserService : IExternalBrowserService
    {
        private readonly INorratecDispatcher _dispatcher;
        private readonly ILogger _logger;

        public ExternalBrowserService(INorratecDispatcher dispatcher, ILogger logger)
        {
            _dispatcher = dispatcher;
            _logger = logger;
        }

        public virtual async Task OpenAsync(string url, Color? controlColor = null)
        {
            // A relative, malformed or null URL, such as "/path", returns silently without
            // logging.
            if (!Uri.TryCreate(url, UriKind.Absolute, out var uri))
            {
                return;
            }

            try
            {

                await _dispatcher.InvokeOnMainThreadAsync(async () =>
                {
                    // This inner catch handles failures of Browser.OpenAsync inside the dispatched
                    // delegate.
                    try
                    {
                        await Browser.OpenAsync(uri, new BrowserLaunchOptions
                        {
                            LaunchMode = BrowserLaunchMode.SystemPreferred,
                            PreferredControlColor = controlColor
                        });
                    }
                    catch (Exception ex)
                    {
                        _logger.Log(ex);
                    }
                });
            }
            catch (Exception ex)
            {
                // This outer catch handles failures raised by the dispatcher itself.
                _logger.Log(ex);
            }

        }
    }
}
