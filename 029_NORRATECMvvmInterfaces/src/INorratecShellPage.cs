namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// A Shell page with its view model. Covariant, so any such page is also an
    /// INorratecShellPage&lt;IShellViewModelBase&gt;.
    /// </summary>
    public interface INorratecShellPage<out TViewModel>
        where TViewModel : class, IShellViewModelBase
    {
        TViewModel ViewModel { get; }
    }
}
