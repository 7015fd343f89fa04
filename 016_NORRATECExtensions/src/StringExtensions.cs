using System;
using System.Security.Cryptography;
using System.Text;

namespace NORRATEC.Extensions
{
    /// <summary>
    /// provides extension methods for strings
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Lower-case hex MD5 of the UTF-8 text; null counts as the empty string.
        /// </summary>
        public static string ComputeMd5Hash(this string value)
        {
            using (var md5 = MD5.Create())
            {
                var hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
                var builder = new StringBuilder(hash.Length * 2);

                foreach (var b in hash)
                {
                    builder.Append(b.ToString("x2"));
                }

                return builder.ToString();
            }
        }

        public static Uri ToUri(this string value, UriKind uriKind = UriKind.RelativeOrAbsolute) => new Uri(value, uriKind);
    }
}
