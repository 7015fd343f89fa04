/*
 * Rule that counts characters from a fixed punctuation set and passes when at least the given
 * number appear. Quotes, backslashes, tildes and spaces are not in the set, so they do not count.
 */
using System.Text.RegularExpressions;
using Humanizer;

namespace NORRATEC.Mvvm.Common.Validation.Rules
{
    public class StringMinimumSpecialCharactersRule : StringRegexMinimumMatchesRule
    {
        #region Fields

        /// <summary>
        /// The hyphen is placed last in the class so it is matched literally rather than read as a
        /// range.
        /// </summary>
        private static Regex SpecialCharacterRegex { get; } =
            new Regex(@"[!@#$/&%.*^()_+=\[{\]};:<>|?,-]", RegexOptions.Compiled);

        #endregion

        #region Constructors

        public StringMinimumSpecialCharactersRule(int matches) : base(
            SpecialCharacterRegex,
            matches,
            GetText(matches),
            GetText(matches))
        {
        }

        private static string GetText(int matches)
        {
            var word = "character";
            if (matches > 1)
                word = word.Pluralize(true);
            return $"At least {matches.ToWords()} special {word} e.g.: *&!%"; 
        }

        #endregion
    }
}
