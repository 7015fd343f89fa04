/*
 * Checks that PasswordValidator turns a MemberPasswordPolicyModel into an ordered list of rules,
 * one per requirement that is set. Each rule's ValidText describes its requirement. The current
 * Value is checked again whenever Value or the policy changes. IsValid and FirstErrorMessage
 * follow the first rule that fails, in policy order.
 */
using System.Linq;
using ApiService.DTO.Auth;
using NORRATEC.Mvvm.Common.Validation;
using Xunit;

namespace NORRATEC.Tests.MvvmCommon
{
    public class PasswordValidatorTests
    {
        /// <summary>
        /// Sets a length range of 8 to 12, one of each character class and no spaces. Each theory
        /// case breaks exactly one of these requirements.
        /// </summary>
        private static MemberPasswordPolicyModel StrictPolicy() => new MemberPasswordPolicyModel
        {
            MinLength = 8,
            MaxLength = 12,
            UpperCaseCount = 1,
            LowerCaseCount = 1,
            SpecialCharacterCount = 1,
            NumeralCount = 1,
            AllowSpaces = false
        };

        [Fact]
        public void Policy_becomes_ordered_rules_that_check_each_new_value()
        {
            var validator = new PasswordValidator();
            validator.ApplyRules(new MemberPasswordPolicyModel
            {
                MinLength = 8,
                MaxLength = 20,
                UpperCaseCount = 2,
                LowerCaseCount = 1,
                SpecialCharacterCount = 1,
                NumeralCount = 2,
                AllowSpaces = true
            });

            // The rule order is minimum length, maximum length, capitals, lowercase, special,
            // numbers, then spaces. A count of 2 is worded "two".
            Assert.Equal(new[]
            {
                "Over 8 characters", "Under 20 characters", "At least two capital letters",
                "At least one lowercase letter", "At least one special character e.g.: *&!%",
                "At least two numbers", "Spaces are allowed"
            }, validator.Rules.Select(rule => rule.ValidText));
            // No value has been set yet, so the fresh rules start out failing.
            Assert.False(validator.IsValid);

            // The eight characters give two capitals, two lowercase letters, one special
            // character, two digits and a space the policy allows, so every rule passes.
            validator.Value = "AB cd!12";
            Assert.True(validator.IsValid);
            Assert.Null(validator.FirstErrorMessage);

            // With one capital the capital rule fails first, and its text becomes the error.
            validator.Value = "Ab cd!12";
            Assert.False(validator.IsValid);
            Assert.Equal("At least two capital letters", validator.FirstErrorMessage);
        }

        /// <summary>
        /// "Abcdef1!" has 8 characters and "Abcdefgh1!xy" has 12, and both pass, so both length
        /// bounds are inclusive. A tab counts as a space.
        /// </summary>
        [Theory]
        [InlineData("Ab1!", "Over 8 characters")]
        [InlineData("Abcdefgh1!xyz", "Under 12 characters")]
        [InlineData("abcdefg1!", "At least one capital letter")]
        [InlineData("ABCDEFG1!", "At least one lowercase letter")]
        [InlineData("Abcdefg12", "At least one special character e.g.: *&!%")]
        [InlineData("Abcdefgh!", "At least one number")]
        [InlineData("Abc\tdef1!", "No spaces are allowed")]
        [InlineData("Abcdef1!", null)]
        [InlineData("Abcdefgh1!xy", null)]
        public void First_failing_rule_in_policy_order_gives_the_error(string password, string expectedError)
        {
            var validator = new PasswordValidator();
            validator.ApplyRules(StrictPolicy());

            validator.Value = password;

            Assert.Equal(expectedError == null, validator.IsValid);
            Assert.Equal(expectedError, validator.FirstErrorMessage);
        }

        [Fact]
        public void New_policy_replaces_the_rules_and_revalidates_the_current_value()
        {
            // The value "short" is given before any policy, and it fails once the strict rules are
            // applied.
            var validator = new PasswordValidator("short");
            validator.ApplyRules(StrictPolicy());
            Assert.False(validator.IsValid);

            // A policy with only MinLength set yields one rule, worded in the singular. Applying
            // it checks "short" again, which now passes.
            validator.ApplyRules(new MemberPasswordPolicyModel { MinLength = 1 });
            Assert.Equal("Over 1 character", Assert.Single(validator.Rules).ValidText);
            Assert.True(validator.IsValid);

            // An empty policy yields no rules, and an empty value is then valid.
            validator.ApplyRules(new MemberPasswordPolicyModel());
            Assert.Empty(validator.Rules);
            validator.Value = "";
            Assert.True(validator.IsValid);
        }
    }
}
