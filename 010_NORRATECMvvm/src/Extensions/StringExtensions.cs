using System;
using System.Linq;
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// Upper-cases the first character and lower-cases the rest, so "hELLO" becomes "Hello".
        /// Blank input gives null.
        /// </summary>
        public static string ToCamel(this string text)
        {
            return string.IsNullOrWhiteSpace(text) ? null :
                $"{char.ToUpperInvariant(text[0])}{text.Substring(1).ToLowerInvariant()}";
        }

        /// <summary>
        /// Keeps only letters, apostrophes and whitespace, so "O'Neil 3rd" becomes "O'Neil rd".
        /// </summary>
        public static string ToNiceString(this string text)
        {
            return string.IsNullOrWhiteSpace(text) ? null :
                new string(text.Where(c => char.IsLetter(c) || c == '\'' || char.IsWhiteSpace(c)).ToArray());
        }

        public static string ToFormattedPhoneNumber(this string phoneNumber)
        {
            var usDialingPrefix = "+1";

            //In case user pastes the phone number and uses copy & paste with initial phone number format 
            if (!string.IsNullOrWhiteSpace(phoneNumber))
            {
                // A leading '+' is taken to be "+1" and its two characters (or a lone '+') are
                // dropped. Only digits and dots are kept, so "+1 (555) 123" becomes "555123".
                var result = phoneNumber[0] != '+'
                   ? Regex.Replace(phoneNumber, "[^.0-9]", string.Empty).Trim()
                   : Regex.Replace(phoneNumber.Substring(Math.Min(usDialingPrefix.Length, phoneNumber.Length)), "[^.0-9]", string.Empty).Trim();

                return result;
            }
            //when user manually deletes the phone number
            return null;
        }
    }
}
