using NORRATEC.Mvvm.Attributes;
using NORRATEC.Mvvm.Extensions;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Validation;
using NORRATEC.Mvvm.Validation.Rules;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using System.Collections.ObjectModel;

namespace NORRATEC.Mvvm.BaseObjects
{
    /// <summary>
    /// Represents the base type for <see href="https://blog.xamarin.com/working-with-the-mvvm-pattern-in-xamarin-forms/">Model-View-ViewModel (MVVM)</see> pattern.
    /// </summary>
    public abstract class ViewModelBase : BindableObject
    {
        #region Protected Members

        /// <summary>
        /// The navigation service to provide navigation operations.
        /// </summary>
        protected readonly IAppNavigationService _navigationService;

        /// <summary>
        /// The popup service.
        /// </summary>
        protected readonly IDialogPopupService _dialogService;

        #endregion

        #region Private members

        /// <summary>
        /// Backing field for ValidationError; IsErrorVisible reads it directly.
        /// </summary>
        private ValidationMessage _validationError;
        private bool _isInitialized;

        #endregion

        #region Protected Properties

        /// <summary>
        /// Gets type of the previous opened <see href="https://developer.xamarin.com/api/type/Xamarin.Forms.Page/">Xamarin.Forms.Page</see> from NavigationStack.
        /// </summary>
        protected Type PreviousPage => GetPreviousPageType();

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets value indicating whether validation is successful.
        /// </summary>
        public bool IsValid => (ValidationMessages == null || !ValidationMessages.Any()) && ValidationError == null;

        /// <summary>
        /// Gets or sets validation error.
        /// </summary>
        public ValidationMessage ValidationError
        {
            get => _validationError;
            set
            {
                _validationError = value;
                OnPropertyChanged(nameof(ValidationError));
                OnPropertyChanged(nameof(IsErrorVisible));
            }
        }

        /// <summary>
        /// Gets value indicating whether error is visible.
        /// </summary>
        public bool IsErrorVisible => _validationError != null;

        /// <summary>
        /// Gets validation messages.
        /// </summary>
        public ObservableCollection<ValidationMessage> ValidationMessages { get; } = new ObservableCollection<ValidationMessage>();

        /// <summary>
        /// Gets flag which indicates if the ViewModelBase.Initialize method was called.
        /// </summary>
        public bool IsInitialized
        {
            get => _isInitialized;
            private set { _isInitialized = value; OnPropertyChanged(nameof(IsInitialized)); }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBase"/> class.
        /// </summary>
        /// <param name="navigationService">The navigation service</param>
        /// <param name="dialogService">The dialog service.</param>
        protected ViewModelBase(IAppNavigationService navigationService, IDialogPopupService dialogService)
        {
            // Runs before the services are assigned, so a RegisterValidators override must not use
            // _navigationService or _dialogService.
            InitializeValidators();
            _navigationService = navigationService;
            _dialogService = dialogService;
        }

        #endregion

        #region Public and Protected methods

        private void InitializeValidators()
        {
            InitializeValidatableObjects();
            RegisterValidators();
        }

        /// <summary>
        /// Initializes the object with the given navigation data.
        /// </summary>
        /// <param name="navigationData">The navigation data.</param>
        public virtual void Initialize(object navigationData)
        {
            // The returned task is not awaited; with the base implementation it completes
            // synchronously.
            InitializeAsync(navigationData);
        }

        /// <summary>
        /// Asynchronously initializes the object with the given navigation data.
        /// </summary>
        /// <param name="navigationData">The navigation data.</param>
        [Obsolete("Use Initialize instead")]
        public async virtual Task InitializeAsync(object navigationData)
        {
            // ValidateCommand builds a new Command on every read, so raising its change makes
            // bindings fetch a fresh instance.
            OnPropertyChanged(nameof(ValidateCommand));
            IsInitialized = true;
        }

        /// <summary>
        /// Handles the OnNavigated event of this object.
        /// </summary>
        /// <param name="navigationData">The navigation data.</param>
        public virtual void OnNavigated(object navigationData)
        {
        }

        /// <summary>
        /// Handles the OnBackNavigated event for this object.
        /// </summary>
        /// <param name="navigationData">The navigation data.</param>
        public virtual void OnBackNavigated(object navigationData)
        {
        }

        #endregion

        #region Validation

        /// <summary>
        /// Gets command to validate <see cref="IValidatableObject"/> property.
        /// </summary>
        public ICommand ValidateCommand => new Command<IValidatableObject>(x => Validate(x), x => CanValidate(x));

        /// <summary>
        /// Gets or sets command to animate error message
        /// </summary>
        public ICommand ErrorMessageAnimationCommand { set; get; }

        /// <summary>
        /// Determines whether <see cref="IValidatableObject"/> property can be validated.
        /// </summary>
        /// <param name="item">The item whose validation will be checked.</param>
        /// <returns>The value indicating whether <see cref="IValidatableObject"/> property can be validated.</returns>
        public virtual bool CanValidate(IValidatableObject item)
        {
            return true;
        }

        /// <summary>
        /// Registers validators.
        /// </summary>
        protected virtual void RegisterValidators()
        {
        }

        /// <summary>
        /// Validates <see cref="IValidatableObject"/> item against all rules.
        /// </summary>
        protected bool Validate(IValidatableObject item)
        {
            // Only this item's earlier messages, matched by DisplayName, are removed; messages of
            // other fields stay.
            ClearValidationErrorsForValidatableObject(item);

            var valid = true;
            ValidationMessage firstValidationError = null;

            if (item != null)
            {
                valid &= item.Validate();
                foreach (var validationError in item.Errors)
                {
                    if (firstValidationError == null)
                    {
                        firstValidationError = validationError;
                    }

                    ValidationMessages.Add(validationError);
                }
            }

            if (firstValidationError != null)
            {
                ValidationError = firstValidationError;
            }
            else
            {
                // When this item has no errors, the error shown falls back to the first remaining
                // message of another field, or null if none remain.
                ValidationError = ValidationMessages.FirstOrDefault();
            }

            ErrorMessageAnimationCommand?.Execute(valid);
            OnPropertyChanged(nameof(IsValid));
            return valid;
        }

        /// <summary>
        /// Validates <see cref="IValidatableObject"/> item against provided rule.
        /// </summary>
        /// <param name="item">The item to validate.</param>
        /// <param name="rule">The rule against which the item will be validated.</param>
        protected bool Validate<T>(IValidatableObject item, T rule) where T : IValidationRule
        {
            ClearValidationErrorsForValidatableObject(item);

            ValidationMessage firstValidationError = null;
            var valid = true;

            if (item != null && rule != null)
            {
                valid = item.Validate(rule);
                foreach (var validationError in item.Errors)
                {
                    if (firstValidationError == null)
                    {
                        firstValidationError = validationError;
                    }

                    ValidationMessages.Add(validationError);
                }
            }

            // Same fallback as the single-item overload: this item's first error, else another
            // field's, else null.
            ValidationError = firstValidationError ?? ValidationMessages.FirstOrDefault();

            ErrorMessageAnimationCommand?.Execute(valid);
            OnPropertyChanged(nameof(IsValid));
            return valid;
        }

        /// <summary>
        /// Resets validation for all properties on the <see cref="IValidatableObject"/> item.
        /// </summary>
        protected void ResetValidationErrors()
        {
            foreach (var item in GetValidatableObjects())
            {
                item.Reset();
            }
        }

        /// <summary>
        /// Validates all properties.
        /// </summary>
        protected bool ValidateAll()
        {
            // Items with a priority come first in ascending priority, then items without one, so
            // the first error shown belongs to the highest-priority failing field.
            var items = GetValidatableObjects().OrderByDescending(o => o.ValidationPriority.HasValue).ThenBy(o => o.ValidationPriority);
            var valid = true;

            // All messages are cleared; ValidationError ends as the pass's first error, or null.
            ValidationMessages.Clear();

            ValidationMessage errorMsg = null;

            foreach (var item in items)
            {
                valid &= item.Validate();
                foreach (var validationError in item.Errors)
                {
                    if (errorMsg == null)
                        errorMsg = validationError;
                    ValidationMessages.Add(validationError);
                }
                
            }
            ValidationError = errorMsg;
            ErrorMessageAnimationCommand?.Execute(valid);
            OnPropertyChanged(nameof(IsValid));
            return valid;
        }

        /// <summary>
        /// Sets ValidationError property to the input value.
        /// </summary>
        /// <param name="errorText">The error.</param>
        protected void AddError(string errorText)
        {
            // Sets only ValidationError and does not add to ValidationMessages.
            ValidationError = new ValidationMessage
            {
                DisplayName = "Error",
                Message = errorText,
                Type = ValidationMessageType.Error,
            };

            ErrorMessageAnimationCommand?.Execute(false);
            OnPropertyChanged(nameof(IsValid));
        }

        #endregion

        #region Private methods

        private void InitializeValidatableObjects()
        {
            foreach (var propertyInfo in GetValidatableProperties())
            {
                // Each ValidatableObject<> property is replaced with a fresh instance, which needs
                // a public parameterless constructor and a setter.
                if (Activator.CreateInstance(propertyInfo.PropertyType) is IValidatableObject validatableProperty)
                {
                    var displayTextAttribute = propertyInfo.GetCustomAttribute<DisplayTextAttribute>();
                    if (displayTextAttribute != null)
                    {
                        // DisplayName is also the key for clearing messages, so two properties
                        // with the same display text share and clear each other's messages.
                        validatableProperty.DisplayName = displayTextAttribute.Text;
                    }
                    else
                    {
                        validatableProperty.DisplayName = propertyInfo.Name;
                    }

                    validatableProperty.ValidationReset += OnValidationReset;
                    propertyInfo.SetValue(this, validatableProperty);
                }
            }
        }

        private void OnValidationReset(object sender, ValidationResultEventArgs e)
        {
            if (sender is IValidatableObject validatableProperty)
            {
                ClearValidationErrorsForValidatableObject(validatableProperty);
                // After a reset the shown error moves to the next remaining message, or null.
                ValidationError = ValidationMessages.FirstOrDefault();
                OnPropertyChanged(nameof(IsValid));
            }
        }

        private IEnumerable<PropertyInfo> GetValidatableProperties()
        {
            // Only the concrete type and its direct base are searched; properties declared further
            // up the hierarchy are not found.
            var validatableObjectsList = GetType().GetTypeInfo().DeclaredProperties.Where(x => x.PropertyType.IsGenericTypeOf(typeof(ValidatableObject<>))).ToList();

            //get all declared properties from baseType
            if (GetType().GetTypeInfo().BaseType.GetTypeInfo().IsSubclassOf(typeof(ViewModelBase)))
            {
                validatableObjectsList.AddRange(GetType().GetTypeInfo().BaseType.GetTypeInfo().DeclaredProperties.Where(x => x.PropertyType.IsGenericTypeOf(typeof(ValidatableObject<>))));
            }
            return validatableObjectsList;
        }

        private IEnumerable<IValidatableObject> GetValidatableObjects()
        {
            var validatableObjectsProperties = GetValidatableProperties();

            foreach (var propertyInfo in validatableObjectsProperties)
            {
                if (propertyInfo.GetValue(this) is IValidatableObject validatableObject)
                {
                    yield return validatableObject;
                }
            }
        }

        private void ClearValidationErrorsForValidatableObject(IValidatableObject item)
        {
            if (item == null) return;

            // ToList snapshots the matches so the collection can be modified while iterating.
            foreach (var validationError in ValidationMessages.Where(x => x.DisplayName == item.DisplayName).ToList())
            {
                ValidationMessages.Remove(validationError);
            }
        }

        private Type GetPreviousPageType()
        {
            var currentPage = Application.Current.MainPage;

            if (currentPage == null) return null;

            // With one page or fewer there is no previous page.
            if (currentPage.Navigation.NavigationStack.Count <= 1) return null;

            var previousPage = currentPage.Navigation.NavigationStack[currentPage.Navigation.NavigationStack.Count - 2];

            return previousPage.GetType();
        }

        #endregion
    }
}
