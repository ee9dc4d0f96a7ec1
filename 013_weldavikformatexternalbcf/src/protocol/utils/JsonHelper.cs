/*
 * Extension helpers for Newtonsoft JSON tokens. A token counts as empty when it is null, a JSON
 * null, an array or object with no children, or an empty string, and AddIfNotNull uses that test
 * to skip such properties. Lists convert to and from JArray with null passed straight through.
 * Dates read as null when the property is missing or its text is blank.
 */
using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System;

namespace weldavik.format.external.bcf.protocol.utils
{
    public static class JsonHelper
    {
        public static void AddIfNotNull(this JObject topicJson, string propertyName, JToken tokenToAdd)
        {
            if (!IsNullOrEmpty(tokenToAdd))
            {
                topicJson.Add(propertyName, tokenToAdd);
            }
        }

        /// <summary>
        /// A whitespace-only string is not empty here. Numbers, booleans and zero are never empty.
        /// </summary>
        public static bool IsNullOrEmpty(JToken token)
        {
            return (token == null) ||
                  ((token.Type == JTokenType.Array) && !token.HasValues) ||
                  ((token.Type == JTokenType.Null)) ||
                  ((token.Type == JTokenType.Object) && !token.HasValues) ||
                  ((token.Type == JTokenType.String) && (token.ToString() == String.Empty));
        }

        /// <summary>
        /// A null list gives a null token, which AddIfNotNull then leaves out.
        /// </summary>
        public static JToken ListToJArray<T>(this IList<T> items)
        {
            if (items == null)
            {
                return null;
            }
            else 
            {
                return new JArray(items);
            }
        }

        /// <summary>
        /// Each child becomes its ToString text, which for string values is the raw text without
        /// quotes. A scalar token has no children and so gives an empty list.
        /// </summary>
        public static IList<String> JTokenToList(this JToken jsonValues)
        {
            if(jsonValues == null)
            {
                return null;
            }
            return jsonValues.Children().Select(token => token.ToString()).ToList();
        }

        /// <summary>
        /// A value that cannot be converted to DateTime throws from Value&lt;DateTime&gt;.
        /// </summary>
        public static DateTime? GetDateTimeOrNull(this JToken topicJson, string propertyName)
        {
            if(topicJson[propertyName] == null)
            {
                return null;
            }
            if (String.IsNullOrWhiteSpace(topicJson.Value<String>(propertyName)))
            {
                return null;
            }
            return topicJson.Value<DateTime>(propertyName);
        }

    }
}
