/*
 * Drives a step-by-step flow over a Steps collection and a current index, with CurrentStep derived
 * from the two. The GoToNextStep and GoToPreviousStep commands call handlers that first ask a
 * Before hook whether to move. If it agrees, the handler either shifts the index by one, raises
 * change notifications and then runs the matching hook, or, at either end, runs the final or
 * go-back hook instead. Subclasses shape the flow by overriding these hooks, whose defaults do
 * nothing or allow the move.
 */
using NORRATEC.Mvvm.Interfaces;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Linq;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.BaseObjects
{
    public abstract class WizardViewModelBase<T> : ViewModelBase where T : class
    {
        /// <summary>
        /// The handlers change this field directly. Any other direct write skips the change
        /// notifications.
        /// </summary>
        protected int _currentStepIndex;

        private ObservableCollection<T> _steps;

        /// <summary>
        /// A new Command is built on every read of the property.
        /// </summary>
        public ICommand GoToNextStep => new Xamarin.Forms.Command(async () => await GoToNextStepHandler());

        public ICommand GoToPreviousStep => new Xamarin.Forms.Command(async () => await GoToPreviousStepHandler());

        public T CurrentStep
        {
         
            get
            {
                if (Steps == null) return default;
                // ElementAtOrDefault yields default(T) for an index outside the collection, for
                // example when Steps is empty.
                return Steps.ElementAtOrDefault(CurrentStepIndex);
            }
        }

        public int CurrentStepIndex
        {
            get => _currentStepIndex;
            set
            {
                // The assigned value only chooses a direction. A larger value runs the next-step
                // handler and a smaller one the previous-step handler, each moving the index by at
                // most one, and the value itself is never stored.
                if (_currentStepIndex > value)
                {
                    GoToPreviousStepHandler();
                }
                else if (_currentStepIndex < value)
                {
                    GoToNextStepHandler();
                }

                OnPropertyChanged(nameof(CurrentStepIndex));
                OnPropertyChanged(nameof(CurrentStep));
            }
        }

        public ObservableCollection<T> Steps
        {
            get => _steps;
            set
            {
                _steps = value;
                OnPropertyChanged(nameof(Steps));
                OnPropertyChanged(nameof(CurrentStep));
            }
        }

        protected WizardViewModelBase(IAppNavigationService navigationService, IDialogPopupService dialogService) : base(navigationService, dialogService)
        {
            // Starts empty, so both handlers do nothing until steps are added.
            Steps = new ObservableCollection<T>();
        }

        protected virtual Task PreviousStepNavigation()
        {
            return Task.CompletedTask;
        }

        protected virtual Task NextStepNavigation()
        {
            return Task.CompletedTask;
        }

        protected virtual Task FinalStepNavigation()
        {
            return Task.CompletedTask;
        }

        protected virtual Task GoBackStepNavigation()
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Returning false from this hook, or from BeforeNextStepNavigation, cancels the move and
        /// leaves the index unchanged.
        /// </summary>
        protected virtual async Task<bool> BeforePreviousStepNavigation()
        {
            return await Task.FromResult(true);
        }

        protected virtual async Task<bool> BeforeNextStepNavigation()
        {
            return await Task.FromResult(true);
        }

        protected async Task GoToNextStepHandler()
        {
            if (Steps.Any())
            {
                if (await BeforeNextStepNavigation())
                {
                    // At the last step the index stays put and the final hook runs. For example,
                    // with 3 steps and index 2, FinalStepNavigation is called.
                    if (CurrentStepIndex == Steps.Count() - 1)
                    {
                        await FinalStepNavigation();
                    }
                    else
                    {
                        // The field is changed directly to avoid re-entering the CurrentStepIndex
                        // setter; its change notifications are raised here as the setter does.
                        _currentStepIndex++;
                        OnPropertyChanged(nameof(CurrentStepIndex));
                        OnPropertyChanged(nameof(CurrentStep));
                        await NextStepNavigation();
                    }
                }
            }
        }

        protected async Task GoToPreviousStepHandler()
        {
            if (Steps.Any())
            {
                if (await BeforePreviousStepNavigation())
                {
                    // At the first step the index stays at 0 and GoBackStepNavigation runs in
                    // place of a move.
                    if (CurrentStepIndex == 0)
                    {
                        await GoBackStepNavigation();
                    }
                    else
                    {
                        _currentStepIndex--;
                        OnPropertyChanged(nameof(CurrentStepIndex));
                        OnPropertyChanged(nameof(CurrentStep));
                        await PreviousStepNavigation();
                    }
                }
            }
        }
    }
}
