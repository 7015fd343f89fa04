using System;
using System.Collections.Concurrent;
using NORRATEC.Mvvm.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Services
{
    /// <summary>
    /// Keeps the Shell route of each page type, as registered with Shell routing.
    /// </summary>
    public class RouteService : IRouteService
    {
        private readonly ConcurrentDictionary<Type, string> _routes = new ConcurrentDictionary<Type, string>();

        public void RegisterRoute<TPage>(string route)
            where TPage : Page
        {
            Routing.RegisterRoute(route, typeof(TPage));
            _routes[typeof(TPage)] = route;
        }

        public string GetRoute<TPage>()
        {
            return _routes.TryGetValue(typeof(TPage), out var route) ? route : null;
        }
    }
}
