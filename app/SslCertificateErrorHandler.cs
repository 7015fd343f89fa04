using System.Threading.Tasks;
using ApiService.Core.Interfaces;
using NORRATEC.Extensions.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Start
{
    /// <summary>
    /// Tells the user, over the current page, that the server's certificate was not the one
    /// expected.
    /// </summary>
    public sealed class SslCertificateErrorHandler : ISslCertificateErrorHandler
    {
        private readonly INorratecDispatcher _dispatcher;

        public SslCertificateErrorHandler(INorratecDispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public Task HandleAsync()
        {
            return _dispatcher.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(
                "Connection not secure",
                "The server could not be verified. Please try again later.",
                "OK"));
        }
    }
}
