/*
 * Base rule that checks a string with a regex and stores the result in IsValid, raising change
 * notification so bound views update. Subclasses reuse the protected regex and the protected
 * setter to apply their own tests.
 */
using System.Text.RegularExpressions;
using NORRATEC.Extensions.BaseObjects;
using NORRATEC.Mvvm.Common.Interfaces.Validation.Rules;

namespace NORRATEC.Mvvm.Common.Validation.Rules
{
    public class StringRegexMatchRule : NotifyPropertyChanged, IValidationRule<string>
    {
        protected readonly Regex _regex;

        private bool _isValid;

        #region Properties

        public string ValidText { get; }

        public string InvalidText { get; }

        public bool IsValid
        {
            get => _isValid;
            protected set => SetProperty(ref _isValid, value);
        }

        #endregion

        public StringRegexMatchRule(Regex regex, string validText, string invalidText)
        {
            _regex = regex;
            ValidText = validText;
            InvalidText = invalidText;
        }

        #region Public methods

        /// <summary>
        /// Passes when the regex finds a match anywhere in the value, not only when the whole value
        /// matches.
        /// </summary>
        public virtual bool Validate(string value)
        {
            IsValid = _regex.IsMatch(value);
            return IsValid;
        }

        #endregion
    }
}
