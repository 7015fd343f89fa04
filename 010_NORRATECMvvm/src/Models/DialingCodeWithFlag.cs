namespace NORRATEC.Mvvm.Models
{
    /// <summary>
    /// A dialing code with its flag: an emoji, or the name of an embedded SVG resource.
    /// </summary>
    public class DialingCodeWithFlag
    {
        public DialingCodeWithFlag(int dialingCode, string flagSymbol)
        {
            DialingCode = dialingCode;
            FlagSymbol = flagSymbol;
        }

        public int DialingCode { get; }

        public string FlagSymbol { get; }
    }
}
