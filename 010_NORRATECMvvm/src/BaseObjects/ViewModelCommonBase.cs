using System;
using System.Threading;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.BaseObjects
{
    /// <summary>
    /// Base of the view models the navigation and popup services drive: told when its page is
    /// shown or returned to, and cancelled and disposed when the page leaves.
    /// </summary>
    public abstract class ViewModelCommonBase : BindableObject, IViewModelBase, IShellViewModelBase, IDisposable
    {
        private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
        private bool _isDisposed;

        /// <summary>
        /// Cancelled when the page leaves; pass it to the view model's work.
        /// </summary>
        protected CancellationToken CancellationToken => _cancellationTokenSource.Token;

        public virtual Task OnNavigatedAsync() => Task.CompletedTask;

        public virtual Task OnBackNavigatedAsync() => Task.CompletedTask;

        public void Cancel()
        {
            if (!_isDisposed)
            {
                _cancellationTokenSource.Cancel();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_isDisposed)
            {
                return;
            }

            if (disposing)
            {
                _cancellationTokenSource.Dispose();
            }

            _isDisposed = true;
        }
    }
}
