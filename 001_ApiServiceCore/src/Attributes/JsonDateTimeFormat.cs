using System;

namespace ApiService.Core.Attributes
{
    /// <summary>
    /// Used to specify the format for a JSON field containing date/time values.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class JsonDateTimeFormat : Attribute
    {
        /// <summary>
        /// Parsed exactly with the invariant culture by JsonPathConverter.
        /// </summary>
        public string Format { get; }

        public JsonDateTimeFormat(string format)
        {
            Format = format;
        }
    }
}
