/*
 * Rule that counts the ASCII capitals A to Z and passes when there are at least the given number.
 * Accented capitals do not match the pattern.
 */
using System.Text.RegularExpressions;
using Humanizer;

namespace NORRATEC.Mvvm.Common.Validation.Rules
{
    public class StringMinimumUppercaseRule : StringRegexMinimumMatchesRule
    {
        #region Fields

        private static Regex UpperCaseRegex { get; } =
            new Regex(@"[A-Z]", RegexOptions.Compiled);

        #endregion

        #region Constructors

        public StringMinimumUppercaseRule(int matches) : base(
            UpperCaseRegex,
            matches,
            GetText(matches),
            GetText(matches))
        {
        }

        /// <summary>
        /// The word is pluralized only above one: 1 gives "At least one capital letter" and 2 gives
        /// "At least two capital letters".
        /// </summary>
        private static string GetText(int matches)
        {
            var word = "letter";
            if (matches > 1)
                word = word.Pluralize(true);
            return $"At least {matches.ToWords()} capital {word}";
        }

        #endregion
    }
}
