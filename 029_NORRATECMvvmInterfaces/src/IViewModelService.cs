namespace NORRATEC.Mvvm.Interfaces
{
    /// <summary>
    /// Starts a view model's initialization without waiting for it, so navigation goes on while
    /// the view model loads.
    /// </summary>
    public interface IViewModelService
    {
        void InitializeViewModel(IInitialize viewModel);

        void InitializeViewModel<TViewModel, TParam>(TViewModel viewModel, TParam parameter)
            where TViewModel : IInitializeWith<TParam>;
    }
}
