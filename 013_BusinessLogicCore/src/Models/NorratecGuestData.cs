/*
 * Immutable holder for a guest's first name, mobile number, country id and email, all set once
 * through the constructor.
 */
namespace BusinessLogic.Core.Models
{
    public class NorratecGuestData
    {
        public string FirstName { get; }
        
        public string MobileNumber { get; }
        
        public int CountryId { get; }

        public string Email { get; }

        public NorratecGuestData(string firstName, string mobileNumber, int countryId, string email)
        {
            FirstName = firstName;
            MobileNumber = mobileNumber;
            CountryId = countryId;
            Email = email;
        }
    }
}
