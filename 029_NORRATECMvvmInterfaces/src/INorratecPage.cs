using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// A navigation page with its view model. Covariant, so any such page is also an
    /// INorratecPage&lt;IViewModelBase&gt;.
    /// </summary>
    public interface INorratecPage<out TViewModel>
        where TViewModel : class, IViewModelBase
    {
        TViewModel ViewModel { get; }

        /// <summary>
        /// Set on the navigation bar while this page is on top.
        /// </summary>
        Color BarTextColor { get; }
    }
}
