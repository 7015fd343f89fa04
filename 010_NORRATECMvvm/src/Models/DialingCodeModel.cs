namespace NORRATEC.Mvvm.Models
{
    /// <summary>
    /// One row of the dialing code picker: a country allowed by the app, its code and its flag.
    /// </summary>
    public class DialingCodeModel
    {
        public DialingCodeModel(int countryId, int dialingCode, string flagSvgPath, bool isDefault)
        {
            CountryId = countryId;
            DialingCode = dialingCode;
            FlagSvgPath = flagSvgPath;
            IsDefault = isDefault;
        }

        public int CountryId { get; }

        public int DialingCode { get; }

        /// <summary>
        /// Name of the flag's embedded SVG resource.
        /// </summary>
        public string FlagSvgPath { get; }

        public bool IsDefault { get; }
    }
}
