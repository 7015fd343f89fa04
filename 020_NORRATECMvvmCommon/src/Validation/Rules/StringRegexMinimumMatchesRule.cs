/*
 * Counts non-overlapping regex matches in the value and passes once the count reaches the minimum.
 * With a minimum of 2 and a digit pattern, "a1b2" passes and "a1" fails.
 */
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Common.Validation.Rules
{
    public class StringRegexMinimumMatchesRule : StringRegexMatchRule
    {
        private readonly int _matches;

        #region Constructors

        public StringRegexMinimumMatchesRule(Regex regex, int matches, string validText, string invalidText)
            : base(regex, validText, invalidText)
        {
            _matches = matches;
        }

        #endregion

        public override bool Validate(string value) =>
            IsValid = _regex.Matches(value).Count >= _matches;
    }
}
