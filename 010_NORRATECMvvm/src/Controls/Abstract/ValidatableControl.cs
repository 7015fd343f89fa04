/*
 * Abstract Xamarin.Forms base for input controls that pair a label with an input view and show the
 * validation state of an IValidatableObject. Subclasses supply the label, the input view, how the
 * object's Value is bound, and how the shared ValidationCommandBehavior is attached. Assigning
 * ValidatableObject subscribes the control to that object's Validated and ValidationReset events,
 * binds its Value two-way, and reconfigures the behaviour. Changing ValidationCommand or Trigger
 * reconfigures the behaviour as well. After each validation or reset, the label is recoloured from
 * the object's errors and the input's focus.
 */
using System.Linq;
using System.Timers;
using System.Windows.Input;
using NORRATEC.Mvvm.Behaviors;
using NORRATEC.Mvvm.Interfaces;
using NORRATEC.Mvvm.Services;
using NORRATEC.Mvvm.Validation;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Controls.Abstract
{
	public abstract class ValidatableControl : StackLayout,IFocusableControl
    {
        /// <summary>
        /// Each change runs SetValidationBehavior, so the behaviour always holds the command that
        /// is currently set.
        /// </summary>
        public static readonly BindableProperty ValidationCommandProperty = BindableProperty.Create("ValidationCommand", typeof(ICommand), typeof(ValidatableControl), default(ICommand), propertyChanged: OnValidationCommandPropertyChanged);
        /// <summary>
        /// OnTitleChanging copies the new value into ControlLabel.Text, so a subclass must have its
        /// label created before Title is set.
        /// </summary>
        public static readonly BindableProperty TitleProperty = BindableProperty.Create("Title", typeof(string), typeof(ValidatableControl), propertyChanged: OnTitleChanging);
        /// <summary>
        /// These three colours are created as attached properties with red, green and orange
        /// defaults; they are read only by SetLabelColor.
        /// </summary>
        public static BindableProperty ErrorColorProperty = BindableProperty.CreateAttached("ErrorColor", typeof(Color), typeof(ValidatableControl), Color.Red);
        public static BindableProperty SuccessColorProperty = BindableProperty.CreateAttached("SuccessColor", typeof(Color), typeof(ValidatableControl), Color.Green);
        public static BindableProperty FocusColorProperty = BindableProperty.CreateAttached("FocusColor", typeof(Color), typeof(ValidatableControl), Color.Orange);

        public static readonly BindableProperty ValidatableObjectProperty = BindableProperty.Create(
            "ValidatableObject", typeof(IValidatableObject), typeof(ValidatableControl), null,
            propertyChanged: OnValidatableObjectChanging);

        /// <summary>
        /// Reads and writes the behaviour's own flag directly, so the value is not stored as a
        /// bindable property on this control.
        /// </summary>
        public bool KeepFocusOnError { get { return ValidationBehavior.KeepFocusOnError;} set{ ValidationBehavior.KeepFocusOnError = value;} }

        /// <summary>
        /// A single behaviour instance serves the control's whole lifetime; reconfiguring swaps its
        /// properties rather than creating a new behaviour.
        /// </summary>
        protected readonly ValidationCommandBehavior ValidationBehavior = new ValidationCommandBehavior();
        private ValidationTrigger _validationTrigger;

        public IValueConverter Converter { get;set;}

        /// <summary>
        /// Returns whatever Focus reports for the subclass's input view.
        /// </summary>
        public bool SetFocus()
        {
            return InputControl.Focus();
        }
        
        protected abstract Label ControlLabel { get; }
        public abstract VisualElement InputControl { get; }


        /// <summary>
        /// The subclass applies the prepared Value binding to its input view; it is called once for
        /// each new non-null ValidatableObject.
        /// </summary>
        protected abstract void SetControlBinding(Binding binding,IValidatableObject item);
        /// <summary>
        /// Can be called many times with the same instance, once per reconfiguration while the
        /// trigger is not Manual.
        /// </summary>
        protected abstract void RegisterValidationBehavior(ValidationCommandBehavior validationBehavior);

        public ICommand ValidationCommand
        {
            get => (ICommand) GetValue(ValidationCommandProperty);
            set => SetValue(ValidationCommandProperty, value);
        }

        private static void OnValidationCommandPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = bindable as ValidatableControl;
            entry?.SetValidationBehavior();
        }

        private static void OnTitleChanging(BindableObject bindable, object oldValue, object newValue)
        {
            var entry = bindable as ValidatableControl;
            if (entry != null) entry.ControlLabel.Text = newValue as string;
        }

        public string Title
        {
            get => (string) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public Color ErrorColor
        {
            get => (Color) GetValue(ErrorColorProperty);
            set => SetValue(ErrorColorProperty, value);
        }

        public Color SuccessColor
        {
            get => (Color) GetValue(SuccessColorProperty);
            set => SetValue(SuccessColorProperty, value);
        }

        public Color FocusColor
        {
            get => (Color) GetValue(FocusColorProperty);
            set => SetValue(FocusColorProperty, value);
        }

        public IValidatableObject ValidatableObject {
            get => (IValidatableObject) GetValue(ValidatableObjectProperty);
            set => SetValue(ValidatableObjectProperty, value);
        }

        /// <summary>
        /// Both events go to one handler, so a reset recolours the label just as a validation does.
        /// When newValue is null, the old handlers are removed and the behaviour is reconfigured
        /// with a null object.
        /// </summary>
        private static void OnValidatableObjectChanging(BindableObject bindable, object oldValue, object newValue)
        {
            var entryEx = bindable as ValidatableControl;

            if (entryEx == null) return;

            if (oldValue is IValidatableObject oldValidatable)
            {
                oldValidatable.Validated -= entryEx.OnAfterValidated;
                oldValidatable.ValidationReset -= entryEx.OnAfterValidated;
            }
            
            if (newValue is IValidatableObject newValidatable)
            {
                newValidatable.Validated += entryEx.OnAfterValidated;
                newValidatable.ValidationReset += entryEx.OnAfterValidated;

                // The binding uses path Value on the validatable object in TwoWay mode, so edits
                // in the input flow back into the object, passing through the object's own
                // converter and parameter.
                var binding = new Binding("Value", BindingMode.TwoWay, converter: null, converterParameter: null,
                    stringFormat: null, source: newValidatable)
                {
                    Source = newValidatable,
                    Converter = newValidatable.Converter,
                    ConverterParameter = newValidatable.ConverterParameter
                };
                
                entryEx.SetControlBinding(binding, newValidatable);
            }

            entryEx.SetValidationBehavior();
        }

        #region Trigger Extensions

        public ValidationTrigger Trigger
        {
            get => _validationTrigger;
            set
            {
                // The field is stored before reconfiguring, because SetValidationBehavior reads it
                // through the Trigger property.
                _validationTrigger = value;
                SetValidationBehavior();
            }
        }

        /// <summary>
        /// When input changed validation will be cleared
        /// </summary>
        public bool ClearErrorsOnValueChanged { get; set; } 

        private void SetValidationBehavior()
        {
            // With a Manual trigger nothing is attached, a behaviour attached before is emptied,
            // and validation must be started by the caller.
            if (Trigger == ValidationTrigger.Manual)
            {
                ValidationBehavior.ValidatableObject = null;
                ValidationBehavior.ValidationCommand = null;
                return;
            }

            // Both values are read at call time, so the behaviour reflects whichever of object,
            // command and trigger changed last.
            ValidationBehavior.ValidatableObject = ValidatableObject;
            ValidationBehavior.ValidationCommand = ValidationCommand;
            RegisterValidationBehavior(ValidationBehavior);
        }

        #endregion

        #region LabelColor

        private void SetLabelColor()
        {
            // Errors take priority over focus. With one error and a focused input the label is
            // ErrorColor; with no errors it is FocusColor when the input is focused, otherwise
            // SuccessColor.
            if (ValidatableObject != null && ValidatableObject.Errors.Any())
                ControlLabel.TextColor = ErrorColor;
            else
                ControlLabel.TextColor = InputControl.IsFocused
                    ? FocusColor
                    : SuccessColor;
        }
        #endregion

        /// <summary>
        /// Subclasses call this from their value-changed handling; it does nothing unless
        /// ClearErrorsOnValueChanged is true.
        /// </summary>
        protected void ResetValidationOnValueChanged()
        {
            if (!ClearErrorsOnValueChanged) return;
            
            // Reset is called only when errors exist, so a change to an input that is already
            // valid leaves the object untouched.
            if (ValidatableObject != null && ValidatableObject.Errors.Any())
            {
                ValidatableObject.Reset();
            }
        }


        #region Event handling

        protected virtual void OnAfterValidated(object sender, ValidationResultEventArgs e)
        {
            // The guard skips recolouring while the subclass has no label yet.
            if (ControlLabel != null)
                SetLabelColor();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Runs when a child view is removed from this layout, and detaches the Validated handler
        /// from the current object.
        /// </summary>
        protected override void OnRemoved(View view)
        {
            base.OnRemoved(view);
            if (ValidatableObject != null)
                ValidatableObject.Validated -= OnAfterValidated;
        }

        #endregion
    }
}
