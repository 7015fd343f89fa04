namespace NORRATEC.Mvvm.Models
{
    /// <summary>
    /// The account Sign in with Apple returns. Apple sends the name and email only on the first
    /// sign-in, so they may be null later.
    /// </summary>
    public class AppleAccount
    {
        public string Email { get; set; }

        public string Name { get; set; }

        public string FamilyName { get; set; }

        /// <summary>
        /// The identity token, checked by the backend.
        /// </summary>
        public string Token { get; set; }

        public string UserId { get; set; }
    }
}
