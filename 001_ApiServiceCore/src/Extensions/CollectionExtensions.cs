using System;
using System.Collections.Generic;
using System.Text;

namespace ApiService.Core.Extensions
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Converts collection of parameters to valid URL parameters format.
        /// </summary>
        /// <param name="collection">Collection to parse into url parameter.</param>
        /// <param name="parameterName">Name of the parameter into which the data will be inserted.</param>
        /// <param name="isFirstParameterInQuery">Pass true if it is the first parameter passed to URL, false if not.</param>
        /// <typeparam name="T">Collection type.</typeparam>
        public static string ToUrlParameter<T>(this IEnumerable<T> collection, string parameterName, bool isFirstParameterInQuery = false)
        {
            var builder = new StringBuilder();
            foreach (var property in collection)
            {
                // Every item, the first included, gets a leading "&", so tags [1, 2] with name
                // "id" give "&id=1&id=2". Values are appended as ToString() output without URL
                // encoding.
                builder.Append("&" + parameterName + "=" + property.ToString());
            }

            if (isFirstParameterInQuery && builder.Length > 0)
            {
                // Only the first "&" is removed, giving "id=1&id=2"; an empty collection gives an
                // empty string.
                var indexOfFirstParam = builder.ToString().IndexOf("&", StringComparison.Ordinal);
                builder.Remove(indexOfFirstParam, 1);
            }

            return builder.ToString();
        }
    }
}
