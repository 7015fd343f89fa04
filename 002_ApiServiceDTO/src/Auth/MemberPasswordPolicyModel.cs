namespace ApiService.DTO.Auth
{
    /// <summary>
    /// Each rule is optional: a null value means the rule does not apply.
    /// </summary>
    public class MemberPasswordPolicyModel
    {
        public int? MinLength { get; set; }

        public int? MaxLength { get; set; }

        public int? UpperCaseCount { get; set; }

        public int? LowerCaseCount { get; set; }

        public int? SpecialCharacterCount { get; set; }

        public int? NumeralCount { get; set; }

        public bool? AllowSpaces { get; set; }
    }
}
