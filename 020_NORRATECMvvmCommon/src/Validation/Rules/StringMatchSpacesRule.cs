/*
 * Rule that passes when spaces are allowed or the value holds no whitespace. The \s pattern counts
 * tabs and line breaks as well as plain spaces.
 */
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Common.Validation.Rules
{
    public class StringMatchSpacesRule : StringRegexMatchRule
    {
        private readonly bool _allowSpaces;

        #region Fields

        private static Regex SpaceRegex { get; } =
            new Regex(@"\s", RegexOptions.Compiled);

        #endregion

        #region Constructors

        public StringMatchSpacesRule(bool allowSpaces) : base(
            SpaceRegex,
            GetText(allowSpaces),
            GetText(allowSpaces))
        {
            _allowSpaces = allowSpaces;
        }

        private static string GetText(bool allowSpaces) => allowSpaces ? "Spaces are allowed" : "No spaces are allowed";

        #endregion

        /// <summary>
        /// With allowSpaces false, "a b" gives one match and fails, while "ab" gives none and
        /// passes.
        /// </summary>
        public override bool Validate(string value) =>
            IsValid = _allowSpaces || _regex.Matches(value).Count == 0;
    }
}
