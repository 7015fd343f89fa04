/*
 * Abstract base for view models that act as wizard steps. Steps never navigate themselves:
 * PushStep and PopStep only raise StepPushed and StepPopped for subscribers, and
 * OnCanGoNextChanged sends the current CanGoNext value. RunLoader and StopLoader are assigned from
 * outside and are not called here.
 */
using NORRATEC.Mvvm.Interfaces;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.BaseObjects
{
    public abstract class WizardStepViewModelBase : ViewModelBase
    {
        #region Events

        /// <summary>
        /// These are public delegate fields, not events, so outside code can invoke them, and a
        /// plain assignment replaces every earlier subscriber.
        /// </summary>
        public EventHandler<(Type stepViewType, object navigationData)> StepPushed;

        public EventHandler StepPopped;

        public EventHandler<bool> CanGoNextChanged;

        #endregion Events

        #region Private Members

        private VisualElement _finalElement;

        #endregion Private Members

        #region Protected Methods

        /// <summary>
        /// Each step must supply this; the tuple has the same Type and object pair that PushStep
        /// raises.
        /// </summary>
        public abstract Task<(bool, Type, object)> CanGoNextAsync();

        #endregion

        #region Public Properties

        public virtual bool IsLastStep
        {
            get
            {
                return false;
            }
        }

        public virtual bool HasLoaderOnTransition => false;

        /// <summary>
        /// A subclass overriding this must call OnCanGoNextChanged itself, since nothing else
        /// raises CanGoNextChanged.
        /// </summary>
        public virtual bool CanGoNext
        {
            get
            {
                return false;
            }
        }

        public virtual Task LastStepAsync()
        {
            return Task.CompletedTask;
        }

        public Action RunLoader { get; set; }
        public Action<bool> StopLoader { get; set; }

        public VisualElement FinalElement
        {
            get
            {
                return this._finalElement;
            }
            set
            {
                this._finalElement = value;
                // Raises PropertyChanged on every set, even for the same element.
                this.OnPropertyChanged();
            }
        }

        #endregion Public Properties

        #region Constructor

        protected WizardStepViewModelBase(IAppNavigationService navigationService, IDialogPopupService dialogService) : base(navigationService, dialogService)
        {
        }

        #endregion Constructor

        #region Events Methods

        protected void OnCanGoNextChanged()
        {
            CanGoNextChanged?.Invoke(this, CanGoNext);
        }

        #endregion Events Methods

        #region Protected Methods

        protected Task PushStep(Type viewType, object navigationData)
        {
            StepPushed?.Invoke(this, (viewType, navigationData));
            // Handlers run synchronously before this already-completed task returns.
            return Task.CompletedTask;
        }

        protected Task PopStep()
        {
            StepPopped?.Invoke(this, EventArgs.Empty);
            return Task.CompletedTask;
        }

        public virtual void ClearProperties() { }

        #endregion Protected Methods

    }
}
