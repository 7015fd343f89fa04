/*
 * Rule that counts the digits 0 to 9 in a value and passes when there are at least the given
 * number of them.
 */
using System.Text.RegularExpressions;
using Humanizer;

namespace NORRATEC.Mvvm.Common.Validation.Rules
{
    public class StringMinimumNumbersRule : StringRegexMinimumMatchesRule
    {
        #region Fields

        private static Regex NumberRegex { get; } =
            new Regex(@"[0-9]", RegexOptions.Compiled);

        #endregion

        #region Constructors

        public StringMinimumNumbersRule(int matches) : base(
            NumberRegex,
            matches,
            GetText(matches),
            GetText(matches))
        {
        }

        /// <summary>
        /// ToWords spells out the count: 1 gives "At least one number" and 2 gives "At least two
        /// numbers".
        /// </summary>
        private static string GetText(int matches)
        {
            var word = "number";
            if (matches > 1)
                word = word.Pluralize(true);
            return $"At least {matches.ToWords()} {word}";
        }

        #endregion
    }
}
