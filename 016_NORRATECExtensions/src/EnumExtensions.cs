using System;
using System.ComponentModel;
using System.Linq;

namespace NORRATEC.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Gets the description of an enum value; null when the member has no DescriptionAttribute.
        /// </summary>
        public static string GetEnumValueDescription(this Enum constant)
        {
            var attribute = constant.GetType().GetMember(constant.ToString())
                .FirstOrDefault()
                ?.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .FirstOrDefault() as DescriptionAttribute;

            return attribute?.Description;
        }
    }
}
