/*
 * Rule that counts the ASCII lowercase letters a to z and passes when there are at least the given
 * number. Accented lowercase letters do not match the pattern.
 */
using System.Text.RegularExpressions;
using Humanizer;

namespace NORRATEC.Mvvm.Common.Validation.Rules
{
    public class StringMinimumLowercaseRule : StringRegexMinimumMatchesRule
    {
        #region Fields

        private static Regex LowercaseRegex { get; } =
            new Regex(@"[a-z]", RegexOptions.Compiled);

        #endregion

        #region Constructors

        public StringMinimumLowercaseRule(int matches) : base(
            LowercaseRegex,
            matches,
            GetText(matches),
            GetText(matches))
        {
        }

        /// <summary>
        /// The word is pluralized only above one, so 1 gives "At least one lowercase letter" and 3
        /// gives "At least three lowercase letters".
        /// </summary>
        private static string GetText(int matches)
        {
            var word = "letter";
            if (matches > 1)
                word = word.Pluralize(true);

            return $"At least {matches.ToWords()} lowercase {word}";
        }

        #endregion
    }
}
