using NORRATEC.Extensions.Enums;
using NORRATEC.Extensions.Helpers;
using NORRATEC.Mvvm.Interfaces;

namespace NORRATEC.Mvvm.Services
{
    /// <summary>
    /// Starts view model initialization on the calling thread and lets navigation go on; what the
    /// initialization throws is logged by the async helper.
    /// </summary>
    public class ViewModelService : IViewModelService
    {
        private readonly AsyncHelper _asyncHelper;

        public ViewModelService(AsyncHelper asyncHelper)
        {
            _asyncHelper = asyncHelper;
        }

        public void InitializeViewModel(IInitialize viewModel)
        {
            _asyncHelper.FireTaskAndForget(viewModel.InitializeAsync, AsyncMode.Default);
        }

        public void InitializeViewModel<TViewModel, TParam>(TViewModel viewModel, TParam parameter)
            where TViewModel : IInitializeWith<TParam>
        {
            _asyncHelper.FireTaskAndForget(() => viewModel.InitializeAsync(parameter), AsyncMode.Default);
        }
    }
}
