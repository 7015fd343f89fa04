/*
 * Reads the text of the [Description] attribute on an enum value's field, or gives null when there
 * is none.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace NORRATEC.Mvvm.Extensions
{
    public static class EnumExtensions
    {
        /// <summary>
        /// Gets the description of an enum property
        /// </summary>
        public static string GetDescription(this Enum constant)
        {
            // An undefined number, or a combined flags value, names no member. GetMember then
            // finds nothing and the null-conditional yields null.
            var attribute = constant.GetType().GetMember(constant.ToString())
                .FirstOrDefault()
                ?.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .FirstOrDefault() as DescriptionAttribute;

            return attribute != null ? attribute.Description : null;
        }
    }
}
