using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Shell routes by page type.
    /// </summary>
    public interface IRouteService
    {
        /// <summary>
        /// Registers the route with Shell routing and remembers it for the page type.
        /// </summary>
        void RegisterRoute<TPage>(string route)
            where TPage : Page;

        /// <summary>
        /// Null when no route was registered for the page type.
        /// </summary>
        string GetRoute<TPage>();
    }
}
