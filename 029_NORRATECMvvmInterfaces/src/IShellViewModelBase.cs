namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// A Shell page's view model, cancelled when its page is navigated away from.
    /// </summary>
    public interface IShellViewModelBase
    {
        void Cancel();
    }
}
