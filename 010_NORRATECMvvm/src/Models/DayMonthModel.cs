namespace NORRATEC.Mvvm.Models
{
    /// <summary>
    /// A day of a month without a year, such as a birthday.
    /// </summary>
    public class DayMonthModel
    {
        public int Day { get; set; }

        public int Month { get; set; }

        /// <summary>
        /// True once a value has been chosen; until then the picker shows its placeholder.
        /// </summary>
        public bool? IsChanged { get; set; }
    }
}
