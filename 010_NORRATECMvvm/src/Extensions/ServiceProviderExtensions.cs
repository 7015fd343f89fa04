using NORRATEC.DependencyInjection.Abstractions;
using NORRATEC.Mvvm.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Extensions
{
    public static class ServiceProviderExtensions
    {
        /// <summary>
        /// Resolves a page, which takes its view model from the container.
        /// </summary>
        public static TPage ResolvePage<TPage, TViewModel>(this INorratecServiceProvider serviceProvider)
            where TPage : Page, INorratecPage<TViewModel>
            where TViewModel : class, IViewModelBase
        {
            return serviceProvider.ResolveService<TPage>();
        }
    }
}
