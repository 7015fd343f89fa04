namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// The dialog service as view models take it.
    /// </summary>
    public interface IDialogPopupService : IDialogService
    {
    }
}
