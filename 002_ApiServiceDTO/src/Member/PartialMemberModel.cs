namespace ApiService.DTO.Member
{
    /// <summary>
    /// Contact details of a guest who orders without a member account.
    /// </summary>
    public class PartialMemberModel
    {
        public string FirstName { get; set; }

        public string MobileNumber { get; set; }

        public int MobileNumberCountryID { get; set; }

        public string Email { get; set; }
    }
}
