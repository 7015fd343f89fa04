using System.Threading.Tasks;
using NORRATEC.Mvvm.BaseObjects;
using Rg.Plugins.Popup.Pages;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Interfaces.Abstractions
{
    /// <summary>
    /// Base of the app's popups, as the popup service shows and closes them.
    /// </summary>
    public abstract class NorratecPopupPageBase : PopupPage, INorratecPopupPage
    {
        /// <summary>
        /// Null means the popup sets no bar text color.
        /// </summary>
        public virtual Color? BarTextColor => null;

        /// <summary>
        /// Completes the closing result with its default unless it is already set.
        /// </summary>
        public abstract void SetDefaultClosingResult();

        /// <summary>
        /// Completes the closed result with its default unless it is already set.
        /// </summary>
        public abstract void SetDefaultClosedResult();
    }

    /// <summary>
    /// A popup with a result. The closing result is set when the popup is asked to close (or
    /// begins to disappear without one), the closed result once its disappearing animation has
    /// ended.
    /// </summary>
    public abstract class NorratecPopupPageBase<TOutput> : NorratecPopupPageBase, INorratecPopupPage<TOutput>
    {
        public TaskCompletionSource<TOutput> PageClosingTaskCompletionSource { get; } = new TaskCompletionSource<TOutput>();

        public TaskCompletionSource<TOutput> PageClosedTaskCompletionSource { get; } = new TaskCompletionSource<TOutput>();

        public override void SetDefaultClosingResult() => PageClosingTaskCompletionSource.TrySetResult(default);

        public override void SetDefaultClosedResult() => PageClosedTaskCompletionSource.TrySetResult(default);

        protected override void OnDisappearingAnimationBegin()
        {
            SetDefaultClosingResult();
            base.OnDisappearingAnimationBegin();
        }

        /// <summary>
        /// The closed result repeats the closing one.
        /// </summary>
        protected override void OnDisappearingAnimationEnd()
        {
            base.OnDisappearingAnimationEnd();
            PageClosedTaskCompletionSource.TrySetResult(PageClosingTaskCompletionSource.Task.Result);
        }
    }

    /// <summary>
    /// A popup whose view model, given in the constructor, is its binding context and closes it
    /// through ClosePopup.
    /// </summary>
    public abstract class NorratecPopupPageBase<TViewModel, TOutput> : NorratecPopupPageBase<TOutput>
        where TViewModel : class, INorratecCommonPopupViewModel
    {
        protected NorratecPopupPageBase(TViewModel viewModel)
        {
            ViewModel = viewModel;
            BindingContext = viewModel;

            switch (viewModel)
            {
                case INorratecPopupViewModel<TOutput> resultViewModel:
                    resultViewModel.ClosePopup = ClosePopup;
                    break;
                case INorratecPopupViewModel plainViewModel:
                    plainViewModel.ClosePopup = () => ClosePopup(default);
                    break;
            }
        }

        public TViewModel ViewModel { get; }

        private void ClosePopup(TOutput result)
        {
            ViewModel.IsPopupClosing = true;
            PageClosingTaskCompletionSource.TrySetResult(result);
        }
    }
}
