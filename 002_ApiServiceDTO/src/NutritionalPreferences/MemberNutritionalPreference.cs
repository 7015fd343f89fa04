namespace ApiService.DTO.NutritionalPreferences
{
    /// <summary>
    /// A dietary tag and whether the member follows it.
    /// </summary>
    public class MemberNutritionalPreference
    {
        public long TagId { get; set; }

        public string Name { get; set; }

        public bool IsSelected { get; set; }
    }
}
