using System.Linq;
using System.Windows.Input;
using NORRATEC.Mvvm.Validation;
using Xamarin.Forms;

namespace NORRATEC.Mvvm.Behaviors
{
    /// <summary>
    /// Validates a field when the control it is attached to loses focus, by running
    /// ValidationCommand with the field; with KeepFocusOnError the control takes the focus back
    /// while the field has errors.
    /// </summary>
    public class ValidationCommandBehavior : Behavior<VisualElement>
    {
        public bool KeepFocusOnError { get; set; }

        public IValidatableObject ValidatableObject { get; set; }

        public ICommand ValidationCommand { get; set; }

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.Unfocused += OnUnfocused;
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            bindable.Unfocused -= OnUnfocused;
            base.OnDetachingFrom(bindable);
        }

        private void OnUnfocused(object sender, FocusEventArgs e)
        {
            if (ValidationCommand != null && ValidationCommand.CanExecute(ValidatableObject))
            {
                ValidationCommand.Execute(ValidatableObject);
            }

            if (KeepFocusOnError && ValidatableObject != null && ValidatableObject.Errors.Any())
            {
                ((VisualElement)sender).Focus();
            }
        }
    }
}
