using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace TerCldapi.Utils.Json
{
    /// <summary>
    /// An object that the service keeps as a JSON string: written as a string holding the
    /// object's JSON, read back from such a string (an empty or null string gives null).
    /// </summary>
    public class StringObjectConverter<T> : JsonConverter where T : class
    {
        public override bool CanConvert(Type objectType)
        {
            return objectType == typeof(T);
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            if (token.Type == JTokenType.String)
            {
                string text = (string)token;
                return string.IsNullOrWhiteSpace(text) ? null : JsonConvert.DeserializeObject<T>(text);
            }
            return token.Type == JTokenType.Null ? null : token.ToObject<T>(serializer);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value == null ? null : JsonConvert.SerializeObject(value));
        }
    }

    /// <summary>
    /// A nullable enum written by name; a name or number the enum does not define reads as null
    /// instead of failing the whole answer.
    /// </summary>
    public class SafeEnumConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return (Nullable.GetUnderlyingType(objectType) ?? objectType).IsEnum;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            Type enumType = Nullable.GetUnderlyingType(objectType) ?? objectType;
            var token = JToken.Load(reader);
            object value = null;
            if (token.Type == JTokenType.String && Enum.GetNames(enumType).Contains((string)token, StringComparer.OrdinalIgnoreCase))
            {
                value = Enum.Parse(enumType, (string)token, true);
            }
            else if (token.Type == JTokenType.Integer && Enum.IsDefined(enumType, Convert.ChangeType((long)token, Enum.GetUnderlyingType(enumType))))
            {
                value = Enum.ToObject(enumType, (long)token);
            }
            return value ?? (enumType == objectType ? Activator.CreateInstance(enumType) : null);
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(value?.ToString());
        }
    }
}
