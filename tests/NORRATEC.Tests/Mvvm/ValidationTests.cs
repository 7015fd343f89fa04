/*
 * Exercises the validation stack. A view model gets rules for its ValidatableObject fields in
 * RegisterValidators. ValidateCommand checks one field and ValidateAll checks every field. A
 * control binds a field to an Entry and validates it when focus is lost. Results surface through
 * IsValid, through ValidationMessages with one entry per failing field, and through
 * ValidationError, the single message shown, chosen by priority. The rules and the converter are
 * small local classes built on the shared regex constants.
 */
using System;
using System.Globalization;
using System.Linq;
using NORRATEC.Mvvm.Attributes;
using NORRATEC.Mvvm.BaseObjects;
using NORRATEC.Mvvm.Behaviors;
using NORRATEC.Mvvm.Constants;
using NORRATEC.Mvvm.Controls.Abstract;
using NORRATEC.Mvvm.Validation;
using NORRATEC.Mvvm.Validation.Rules;
using Xamarin.Forms;
using Xunit;

namespace NORRATEC.Tests.Mvvm
{
    [Collection(FormsCollection.Name)]
    public class ValidationTests
    {
        [Fact]
        public void ViewModelValidatesItsFieldsAndShowsTheFirstError()
        {
            // The fields are used here without being assigned, so ViewModelBase sets them up
            // before RegisterValidators adds rules.
            var vm = new SignUpViewModel();
            vm.Email.Value = "not-an-email";
            vm.Name.Value = "Ann";

            // Validating only Email fails, and the error is named by its DisplayText attribute,
            // "E-mail".
            vm.ValidateCommand.Execute(vm.Email);

            Assert.False(vm.IsValid);
            Assert.Equal("E-mail", vm.ValidationError.DisplayName);
            Assert.Equal("Enter a valid e-mail", vm.ValidationError.Message);

            vm.Email.Value = "ann@example.com";
            vm.ValidateCommand.Execute(vm.Email);
            Assert.True(vm.IsValid);

            vm.Phone.Value = "0400123123";
            // With all three fields filled, ValidateAll passes and leaves no messages.
            Assert.True(vm.RunValidateAll());
            Assert.Empty(vm.ValidationMessages);

            // An added error makes the model invalid and becomes the shown error, but it does not
            // enter ValidationMessages, which stay tied to fields.
            vm.RunAddError("Server said no");
            Assert.False(vm.IsValid);
            Assert.Equal("Server said no", vm.ValidationError.Message);
            Assert.Empty(vm.ValidationMessages);
        }

        [Fact]
        public void ValidateAllShowsTheErrorOfTheFieldWithTheHighestPriority()
        {
            var vm = new SignUpViewModel();
            // Phone (priority 1) is shown over Name (2) and over Email, whose priority is unset.
            // Phone has no DisplayText, so its property name is the display name.
            vm.Name.ValidationPriority = 2;
            vm.Phone.ValidationPriority = 1;

            Assert.False(vm.RunValidateAll());

            // All three fields fail, and Email fails because a null value does not match the email
            // rule.
            Assert.Equal(3, vm.ValidationMessages.Count);
            Assert.Equal(nameof(SignUpViewModel.Phone), vm.ValidationError.DisplayName);
        }

        [Fact]
        public void ValidatingOneFieldKeepsTheOtherFieldsMessagesAndResetMovesTheShownError()
        {
            var vm = new SignUpViewModel();
            vm.RunValidateAll();
            vm.Name.Value = "Ann";

            // Validating Name again removes only its message. Email and Phone remain, and Email
            // stays the shown error.
            vm.ValidateCommand.Execute(vm.Name);

            Assert.Equal(new[] { "E-mail", "Phone" }, vm.ValidationMessages.Select(m => m.DisplayName).OrderBy(n => n));
            Assert.Equal("E-mail", vm.ValidationError.DisplayName);

            // Resetting Email drops its message, so the shown error moves on to Phone.
            vm.Email.Reset();
            Assert.Equal("Phone", vm.ValidationError.DisplayName);

            // Clearing all messages also clears the shown error to null.
            vm.RunResetValidationErrors();
            Assert.Empty(vm.ValidationMessages);
            Assert.Null(vm.ValidationError);
        }

        [Fact]
        public void ValidateAllAfterTheFieldsAreFixedShowsNoError()
        {
            var vm = new SignUpViewModel();
            Assert.False(vm.RunValidateAll());
            vm.Email.Value = "ann@example.com";
            vm.Name.Value = "Ann";
            vm.Phone.Value = "0400123123";

            // A passing run after a failing one sets IsValid back to true and hides the error.
            Assert.True(vm.RunValidateAll());

            Assert.True(vm.IsValid);
            Assert.False(vm.IsErrorVisible);
        }

        [Fact]
        public void ResetEnablesTheButtonBoundToIsValid()
        {
            var vm = new SignUpViewModel();
            var button = new Button { BindingContext = vm };
            // IsEnabled follows IsValid through the binding, so the button only updates if changes
            // to IsValid are notified.
            button.SetBinding(VisualElement.IsEnabledProperty, nameof(ViewModelBase.IsValid));
            vm.ValidateCommand.Execute(vm.Name);
            Assert.False(button.IsEnabled);

            // Reset alone makes the model valid again, with no further validation.
            vm.Name.Reset();

            Assert.True(button.IsEnabled);
        }

        [Fact]
        public void ValidatableObjectConvertsBeforeCheckingAndSkipsWhenItMayNotValidate()
        {
            // The converter runs before the rules: "+61 400 123" becomes "61400123", which passes
            // the digits rule.
            var phone = new ValidatableObject<string> { DisplayName = "Phone", Converter = new DigitsOnlyConverter() };
            phone.Rules.Add(new DigitsRule());
            phone.Value = "+61 400 123";

            Assert.True(phone.Validate());

            phone.Converter = null;
            // Without the converter, the raw text with "+" and spaces fails, and the error carries
            // the rule's message.
            Assert.False(phone.Validate());
            Assert.Equal("Digits only", phone.Errors.Single().Message);

            // When CanValidate returns false, Validate passes and clears the earlier errors.
            phone.CanValidate = _ => false;
            Assert.True(phone.Validate());
            Assert.Empty(phone.Errors);
        }

        [Fact]
        public void ValidatableControlColoursItsTitleAsTheFieldValidatesOnLostFocus()
        {
            var vm = new SignUpViewModel();
            var control = new EntryControl { Title = "E-mail" };
            control.ValidatableObject = vm.Email;
            control.ValidationCommand = vm.ValidateCommand;

            // Typing updates the field value at once through the binding, but validation waits
            // until focus is lost.
            control.Entry.Text = "ann@";
            Assert.Equal("ann@", vm.Email.Value);
            FormsFixture.SetUserFocus(control.Entry, true);
            // Losing focus runs ValidateCommand. The failure turns the title red and makes the
            // model invalid.
            FormsFixture.SetUserFocus(control.Entry, false);

            Assert.Equal(Color.Red, control.Label.TextColor);
            Assert.False(vm.IsValid);

            control.Entry.Text = "ann@example.com";
            FormsFixture.SetUserFocus(control.Entry, true);
            FormsFixture.SetUserFocus(control.Entry, false);

            // A passing check turns the title green and keeps the Title text.
            Assert.Equal(Color.Green, control.Label.TextColor);
            Assert.Equal("E-mail", control.Label.Text);
        }

        [Fact]
        public void ManualTriggerAttachesNoBehaviourAndKeepFocusOnErrorAsksForFocusBack()
        {
            var vm = new SignUpViewModel();
            // Setting Manual in the initializer attaches no behavior to the Entry.
            var manual = new EntryControl { Trigger = ValidationTrigger.Manual, ValidatableObject = vm.Email, ValidationCommand = vm.ValidateCommand };
            Assert.Empty(manual.Entry.Behaviors);

            var madeManual = new EntryControl { ValidatableObject = vm.Email, ValidationCommand = vm.ValidateCommand };
            // Switching to Manual after creation stops validation on lost focus, so the focus
            // cycle leaves Email without errors.
            madeManual.Trigger = ValidationTrigger.Manual;
            FormsFixture.SetUserFocus(madeManual.Entry, true);
            FormsFixture.SetUserFocus(madeManual.Entry, false);
            Assert.Empty(vm.Email.Errors);

            // With KeepFocusOnError, a failed check on lost focus asks for focus back. Only one
            // ValidationCommandBehavior is attached.
            var control = new EntryControl { KeepFocusOnError = true, ValidatableObject = vm.Email, ValidationCommand = vm.ValidateCommand };
            var focusRequested = false;
            control.Entry.FocusChangeRequested += (s, e) => focusRequested = e.Focus;
            FormsFixture.SetUserFocus(control.Entry, true);
            FormsFixture.SetUserFocus(control.Entry, false);

            Assert.True(focusRequested);
            Assert.Single(control.Entry.Behaviors.OfType<ValidationCommandBehavior>());
        }

        /// <summary>
        /// Exposes the protected ValidateAll, AddError and ResetValidationErrors so the tests can
        /// call them.
        /// </summary>
        private sealed class SignUpViewModel : ViewModelBase
        {
            public SignUpViewModel() : base(null, null)
            {
            }

            [DisplayText("E-mail")]
            public ValidatableObject<string> Email { get; set; }

            public ValidatableObject<string> Name { get; set; }

            public ValidatableObject<string> Phone { get; set; }

            public bool RunValidateAll() => ValidateAll();

            public void RunAddError(string error) => AddError(error);

            public void RunResetValidationErrors() => ResetValidationErrors();

            /// <summary>
            /// One rule per field: Email must match the email regex, and Name and Phone must be
            /// present.
            /// </summary>
            protected override void RegisterValidators()
            {
                Email.Rules.Add(new EmailRule());
                Name.Rules.Add(new RequiredRule());
                Phone.Rules.Add(new RequiredRule());
            }
        }

        private sealed class EmailRule : IValidationRule
        {
            public int? ValidationPriority { get; set; }

            public string ValidationMessage => "Enter a valid e-mail";

            /// <summary>
            /// Non-string values, including null, fail.
            /// </summary>
            public bool Check(object value) => value is string text && ValidationConstants.EmailValidationRegex.IsMatch(text);
        }

        private sealed class RequiredRule : IValidationRule
        {
            public int? ValidationPriority { get; set; }

            public string ValidationMessage => "Required";

            /// <summary>
            /// Non-strings become null through "as string", and null counts as missing, the same as
            /// whitespace.
            /// </summary>
            public bool Check(object value) => !string.IsNullOrWhiteSpace(value as string);
        }

        private sealed class DigitsRule : IValidationRule
        {
            public int? ValidationPriority { get; set; }

            public string ValidationMessage => "Digits only";

            public bool Check(object value) => value is string text && ValidationConstants.NumberRegex.IsMatch(text);
        }

        private sealed class DigitsOnlyConverter : IValueConverter
        {
            /// <summary>
            /// Keeps only the digits and expects a string value. ConvertBack returns the value
            /// unchanged.
            /// </summary>
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
                => new string(((string)value).Where(char.IsDigit).ToArray());

            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => value;
        }

        private sealed class EntryControl : ValidatableControl
        {
            public EntryControl()
            {
                Children.Add(Label);
                Children.Add(Entry);
            }

            public Label Label { get; } = new Label();

            public Entry Entry { get; } = new Entry();

            public override VisualElement InputControl => Entry;

            protected override Label ControlLabel => Label;

            /// <summary>
            /// The binding targets Entry.Text, so typing writes straight into the field value.
            /// </summary>
            protected override void SetControlBinding(Binding binding, IValidatableObject item) => Entry.SetBinding(Entry.TextProperty, binding);

            /// <summary>
            /// The guard keeps the same behavior from being added twice when it is registered
            /// again.
            /// </summary>
            protected override void RegisterValidationBehavior(ValidationCommandBehavior validationBehavior)
            {
                if (!Entry.Behaviors.Contains(validationBehavior))
                {
                    Entry.Behaviors.Add(validationBehavior);
                }
            }
        }
    }
}
