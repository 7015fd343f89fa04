/*
 * Validates a password against a policy. ApplyRules turns each policy field that has a value into
 * one string rule. It then hands the list to the base validator, which swaps in the new rules and
 * re-checks the current value. Fields left null add no rule, so a policy with every field null
 * leaves the password valid.
 */
using System.Collections.Generic;
using ApiService.DTO.Auth;
using NORRATEC.Mvvm.Common.Interfaces.Validation.Rules;
using NORRATEC.Mvvm.Common.Validation.Rules;

namespace NORRATEC.Mvvm.Common.Validation
{
    public class PasswordValidator : ValidatorBase<string>
    {
        #region Constructors

        /// <summary>
        /// The empty-string default becomes both the starting value and the value Reset restores.
        /// </summary>
        public PasswordValidator(string value = "") : base(value)
        {
        }

        #endregion

        #region Public methods

        public void ApplyRules(MemberPasswordPolicyModel passwordPolicy)
        {
            var rules = new List<IValidationRule<string>>();
            if (passwordPolicy.MinLength != null)
                rules.Add(new StringMinimalLengthRule(passwordPolicy.MinLength.Value));

            if (passwordPolicy.MaxLength != null)
                rules.Add(new StringMaximalLengthRule(passwordPolicy.MaxLength.Value));

            if (passwordPolicy.UpperCaseCount != null)
                rules.Add(new StringMinimumUppercaseRule(passwordPolicy.UpperCaseCount.Value));

            if (passwordPolicy.LowerCaseCount != null)
                rules.Add(new StringMinimumLowercaseRule(passwordPolicy.LowerCaseCount.Value));

            if (passwordPolicy.SpecialCharacterCount != null)
                rules.Add(new StringMinimumSpecialCharactersRule(passwordPolicy.SpecialCharacterCount.Value));

            if (passwordPolicy.NumeralCount != null)
                rules.Add(new StringMinimumNumbersRule(passwordPolicy.NumeralCount.Value));

            // AllowSpaces set to true still adds a rule; that rule then always passes, but its
            // text tells the user that spaces are allowed.
            if (passwordPolicy.AllowSpaces != null)
                rules.Add(new StringMatchSpacesRule(passwordPolicy.AllowSpaces.Value));

            SetRules(rules);
        }

        #endregion
    }
}
