/*
 * Holds one named analytics parameter whose value may be a string, long, decimal or a list of
 * parameter groups, each type set through its own constructor.
 */
using System.Collections.Generic;

namespace NORRATEC.Interfaces.Models.Analytics.Abstractions
{
    public record FirebaseAnalyticsParameter
    {
        public FirebaseAnalyticsParameter(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public FirebaseAnalyticsParameter(string name, long value)
        {
            Name = name;
            Value = value;
        }

        public FirebaseAnalyticsParameter(string name, decimal value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Each inner sequence forms one group of parameters, so a value can carry several nested
        /// parameter groups.
        /// </summary>
        public FirebaseAnalyticsParameter(string name, IEnumerable<IEnumerable<FirebaseAnalyticsParameter>> value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        /// <summary>
        /// Typed as object, so readers must check the runtime type against the constructor argument
        /// types.
        /// </summary>
        public object Value { get; }
    }
}
