/*
 * A Newtonsoft JSON converter that builds an object by reading each read-write property from a
 * JSON path instead of a flat name. A dotted name such as "user.name" selects a nested token. Each
 * property is handled on its own, so a failure on one does not stop the rest. The converter only
 * reads: writing throws.
 */
using ApiService.Core.Attributes;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ApiService.Core.Converters
{
    public class JsonPathConverter : JsonConverter
    {
        /// <summary>
        /// Throws, so the converter cannot be chosen by type from a serializer's converter list.
        /// </summary>
        public override bool CanConvert(Type objectType) => throw new NotSupportedException();

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer? serializer)
        {
            // A JSON null gives a null object, as the default deserialization does.
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }

            // Loading a JObject requires the current token to be an object.
            var jObject = Newtonsoft.Json.Linq.JObject.Load(reader);
            // Needs a public parameterless constructor on objectType. Properties with no matching
            // token keep the values that constructor gave them.
            var targetObj = Activator.CreateInstance(objectType);

            // Only properties with both a getter and a setter are filled.
            var props = objectType
                .GetRuntimeProperties()
                .Where(x => x.CanRead && x.CanWrite);

            foreach (var prop in props)
            {
                try
                {
                    #region set property name

                    var attr = prop.GetCustomAttributes(true)
                        .OfType<JsonPropertyAttribute>()
                        .FirstOrDefault();

                    // A JsonProperty name takes precedence. For example,
                    // [JsonProperty("address.city")] reads jObject["address"]["city"].
                    var jsonPath = attr?.PropertyName ?? prop.Name;

                    if (serializer?.ContractResolver is DefaultContractResolver contractResolver)
                    {
                        // Applies the resolver's naming to the whole path string; a camel-case
                        // resolver turns "UserName" into "userName".
                        jsonPath = contractResolver.GetResolvedPropertyName(jsonPath);
                    }

                    // The path may use only letters, digits, underscore, dot and hyphen, so
                    // SelectToken never receives brackets, wildcards or filter syntax.
                    if (!PropertyRegex.IsMatch(jsonPath))
                    {
                        throw new InvalidOperationException($"JProperties of {nameof(JsonPathConverter)} can have only letters, numbers, underscores, hyphens and dots but name was ${jsonPath}.");
                    }

                    #endregion set property name

                    var token = jObject.SelectToken(jsonPath);
                    // A missing path or a JSON null leaves the property untouched.
                    if (token != null && token.Type != Newtonsoft.Json.Linq.JTokenType.Null)
                    {
                        object value;

                        if (
                            prop.PropertyType == typeof(DateTime) ||
                            prop.PropertyType == typeof(DateTime?))
                        {
                            // The format attribute is consulted only for DateTime and DateTime?
                            // properties.
                            var customAttribute = prop.GetCustomAttribute<JsonDateTimeFormat>();

                            if (customAttribute != null &&
                                !string.IsNullOrWhiteSpace(customAttribute.Format))
                            {
                                // The token's text must match the format exactly under the
                                // invariant culture.
                                DateTime.TryParseExact(
                                    token.ToString(),
                                    customAttribute.Format,
                                    CultureInfo.InvariantCulture,
                                    DateTimeStyles.None,
                                    out var dt);

                                // The Boolean result is not checked: when parsing fails, dt is
                                // DateTime.MinValue and that value is stored.
                                value = dt;
                            }
                            else
                            {
                                // Without a usable format, the serializer converts the token in
                                // its usual way.
                                value = token.ToObject(prop.PropertyType, serializer);
                            }
                        }
                        else
                        {
                            value = token.ToObject(prop.PropertyType, serializer);
                        }

                        prop.SetValue(targetObj, value, null);
                    }
                }
                catch
                {
                    // Runs on any exception for this property, including the path-name check, and
                    // then the loop moves on to the next property.
                    var defaultValue = prop.GetType().GetTypeInfo().IsValueType ?
                        Activator.CreateInstance(prop.GetType())
                        :
                        null;
                    prop.SetValue(targetObj, defaultValue, null);
                }
            }

            return targetObj;
        }

        /// <summary>
        /// Throws, so an object can be read through this converter but never written.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object? value, JsonSerializer serializer) => throw new NotSupportedException();

        /// <summary>
        ///    Json Path:Optional
        ///    Numbers and Letters :At least 1
        /// Also Supports Underscore(_),Dot(.) and Hyphen(-)
        /// </summary>
        static readonly Regex PropertyRegex = new Regex(@"^[a-zA-Z0-9_.-]+$", RegexOptions.Compiled);
    }
}
