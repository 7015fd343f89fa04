using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NORRATEC.Mvvm.Interfaces;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.BaseObjects
{
	/// <summary>
	/// Wizard base whose steps are views of type T, each with a TViewModel as its binding context.
	/// </summary>
	public abstract class WizardViewModelBase<T, TViewModel> : WizardViewModelBase<T> 
		where T : BindableObject 
		where TViewModel : WizardStepViewModelBase
	{
		/// <summary>
		/// Read from the constructor, so an override must not depend on fields set in the derived
		/// constructor.
		/// </summary>
		protected abstract T FirstStep { get; }
		
		/// <summary>
		/// Shortcut to get the current step viewmodel
		/// from <see cref="WizardViewModelBase{T}.CurrentStep"/> 
		/// </summary>
		protected TViewModel CurrentStepViewModel => (TViewModel) this.CurrentStep.BindingContext;

		/// <summary>
		/// Sets the element that will be focused when the wizard ends
		/// </summary>
		public VisualElement FinalElement { get; set; }

		/// <summary>
		/// Contain all visitied steps
		/// </summary>
		IList<TViewModel> _viewModelsList = new List<TViewModel>();

		/// <summary>
		/// The base constructor runs first, then FirstStep becomes the first entry in Steps.
		/// </summary>
		protected WizardViewModelBase(IAppNavigationService navigationService, IDialogPopupService dialogService) :
			base(navigationService, dialogService)
		{
			this.Steps.Add(this.FirstStep);
			// The first step's binding context may be set only after this constructor runs.
			this.Steps[0].BindingContextChanged += this.AttachFirstStep;
			this.AttachFirstStep(this.Steps[0], EventArgs.Empty);
		}

		/// <summary>
		/// Deprecated, instead use <see cref="ViewModelBase.Initialize"/>
		/// </summary>
		[Obsolete("Use Initialize instead")]
		public override Task InitializeAsync(object navigationData)
		{
			// Records the current step's viewmodel, so the loop below clears it before it is
			// initialized.
			this.UpdateViewModelsList();

			// Clears every step viewmodel this wizard has recorded.
			foreach(var viewModel in _viewModelsList)
			{
				viewModel.ClearProperties();
			}

			// The returned task is not awaited.
			this.CurrentStepViewModel.InitializeAsync(navigationData);

			// The base initialization runs last, after all recorded steps are cleared.
			return base.InitializeAsync(navigationData);
		}

        /// <summary>
        /// Creates the View to show in the next stef with the initialization data
        /// </summary>
        protected async virtual Task<T> PrepareNextView(Type nextViewType, object navigationData)
        {
	        // nextViewType needs a public parameterless constructor, and its BindingContext must
	        // already be a TViewModel or the cast throws.
	        var nextStepView = (T) Activator.CreateInstance(nextViewType);
	        var nextStepViewModel = (TViewModel) nextStepView.BindingContext;

	        // Records the step being left, not the new one, because CurrentStep has not changed
	        // yet.
	        this.UpdateViewModelsList();
	        // Passes the wizard's final element on so the new step can focus it when the wizard
	        // ends.
	        nextStepViewModel.FinalElement = this.FinalElement;
	        // Not awaited, so the new view can be returned before its viewmodel finishes
	        // initializing.
	        nextStepViewModel.InitializeAsync(navigationData);

            return nextStepView;
        }

		/// <summary>
		/// Detaches the handlers from the step being left before the base class changes
		/// CurrentStep.
		/// </summary>
		protected override Task<bool> BeforePreviousStepNavigation()
		{
			// On the first step, going back leaves the wizard rather than the step, so the step
			// keeps its handlers.
			if (this.CurrentStepIndex > 0)
			{
				this.CurrentStepViewModel.StepPushed -= this.HandleStepPushed;
				this.CurrentStepViewModel.StepPopped -= this.HandleStepPopped;
				this.CurrentStepViewModel.CanGoNextChanged -= this.HandleCanGoNextChanged;
			}

			return base.BeforePreviousStepNavigation();
		}

		/// <summary>
		/// Runs after the base has moved back, so CurrentStepViewModel is the step now shown and
		/// gets the handlers.
		/// </summary>
		protected override Task PreviousStepNavigation()
		{
			this.CurrentStepViewModel.StepPushed += this.HandleStepPushed;
			this.CurrentStepViewModel.StepPopped += this.HandleStepPopped;
			this.CurrentStepViewModel.CanGoNextChanged += this.HandleCanGoNextChanged;

			return base.PreviousStepNavigation();
		}

		/// <summary>
		/// Unsubscribing before the move keeps one step from holding handlers after it is left.
		/// </summary>
		protected override Task<bool> BeforeNextStepNavigation()
		{
			this.CurrentStepViewModel.StepPushed -= this.HandleStepPushed;
			this.CurrentStepViewModel.StepPopped -= this.HandleStepPopped;
			this.CurrentStepViewModel.CanGoNextChanged -= this.HandleCanGoNextChanged;

			return base.BeforeNextStepNavigation();
		}

		/// <summary>
		/// Attaches to the new current step; subscribing twice would call each handler twice.
		/// </summary>
		protected override Task NextStepNavigation()
		{
			this.CurrentStepViewModel.StepPushed += this.HandleStepPushed;
			this.CurrentStepViewModel.StepPopped += this.HandleStepPopped;
			this.CurrentStepViewModel.CanGoNextChanged += this.HandleCanGoNextChanged;

			return base.NextStepNavigation();
		}

		/// <summary>
		/// Detaches from the last step so no handler fires after the wizard ends.
		/// </summary>
		protected override Task FinalStepNavigation()
		{
			this.CurrentStepViewModel.StepPushed -= this.HandleStepPushed;
			this.CurrentStepViewModel.StepPopped -= this.HandleStepPopped;
			this.CurrentStepViewModel.CanGoNextChanged -= this.HandleCanGoNextChanged;

			return base.FinalStepNavigation();
		}

		/// <summary>
		/// Gives the first step, while it is the current step, the handlers every later step gets,
		/// once its binding context is a TViewModel.
		/// </summary>
		void AttachFirstStep(object sender, EventArgs args)
		{
			if (((T) sender).BindingContext is TViewModel firstStepViewModel)
			{
				((T) sender).BindingContextChanged -= this.AttachFirstStep;
				firstStepViewModel.StepPushed += this.HandleStepPushed;
				firstStepViewModel.StepPopped += this.HandleStepPopped;
				firstStepViewModel.CanGoNextChanged += this.HandleCanGoNextChanged;
			}
		}

		/// <summary>
		/// Empty by default; override to react when a step asks to push a view type with a
		/// parameter.
		/// </summary>
		protected virtual void HandleStepPushed(object sender, (Type ViewType, object Parameter) args)
		{

		}

		protected virtual void HandleStepPopped(object sender, EventArgs args)
		{

		}

		protected virtual void HandleCanGoNextChanged(object sender, bool canGoNext)
		{

		}

		/// <summary>
		/// Keeps at most one viewmodel per concrete type, so an instance of a type already recorded
		/// is not added.
		/// </summary>
		void UpdateViewModelsList()
		{
			// When CurrentStepViewModel is null, the null GetType never equals a type in the list,
			// so null is added.
			if(!_viewModelsList.Any(x => x.GetType() == this.CurrentStepViewModel?.GetType()))

			{
				_viewModelsList.Add(this.CurrentStepViewModel);
			}
		}
	}
}
