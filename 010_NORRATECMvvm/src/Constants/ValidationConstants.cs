/*
 * Shared patterns for email addresses ending in a dotted suffix of two or more word characters,
 * and for digits-only strings.
 */
using System.Text.RegularExpressions;

namespace NORRATEC.Mvvm.Constants
{
    public static class ValidationConstants
    {
        public static Regex EmailValidationRegex =
            new Regex(@"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,})+)$");

        public static Regex NumberRegex = new Regex("^[0-9]+$");
    }
}
