/*
 * Rule that passes when a string has at least the given number of characters. Its text is the same
 * whether it passes or fails.
 */
using Humanizer;
using NORRATEC.Extensions.BaseObjects;
using NORRATEC.Mvvm.Common.Interfaces.Validation.Rules;

namespace NORRATEC.Mvvm.Common.Validation.Rules
{
    public class StringMinimalLengthRule : NotifyPropertyChanged, IValidationRule<string>
    {
        private readonly int _length;
        private bool _isValid;

        public string ValidText { get; }
        public string InvalidText { get; }

        public bool IsValid
        {
            get => _isValid;
            private set => SetProperty(ref _isValid, value);
        }

        #region Constructors

        public StringMinimalLengthRule(int length)
        {
            _length = length;
            ValidText = GetText(_length);
            InvalidText = ValidText;
        }

        /// <summary>
        /// The word is singularized only for a length of one: 1 gives "Over 1 character" and 6
        /// gives "Over 6 characters".
        /// </summary>
        private static string GetText(int length)
        {
            var wordSingularity = "characters";
            if (length == 1)
                wordSingularity = wordSingularity.Singularize(true);
            return $"Over {length} {wordSingularity}";
        }

        #endregion

        /// <summary>
        /// The bound is inclusive: with a length of 8, seven characters fail and eight pass. The
        /// result is stored in IsValid, which notifies bound views, and is also returned.
        /// </summary>
        public bool Validate(string value) => IsValid = value.Length >= _length;
    }
}
