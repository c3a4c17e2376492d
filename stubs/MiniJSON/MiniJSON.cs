// Stand-in for the MiniJSON helper (outside code, Common.MiniJSON): encodes and decodes plain
// object graphs through System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace Common
{
    /// <summary>
    /// Decoding walks a JsonDocument recursively into dictionaries, lists, strings, long or double
    /// numbers and booleans, and returns null for empty or unparsable text. Encoding writes the
    /// object graph through Utf8JsonWriter, with dictionaries as objects keyed by each key's
    /// ToString, other enumerables as arrays and any unknown object as its ToString text.
    /// </summary>
    public static class MiniJSON
    {
        /// <summary>
        /// Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, whole numbers
        /// long, other numbers double; null when the text is not JSON.
        /// </summary>
        public static object jsonDecode(string json)
        {
            if (string.IsNullOrEmpty(json))
            {
                return null;
            }
            try
            {
                using (var document = JsonDocument.Parse(json))
                {
                    return FromElement(document.RootElement);
                }
            }
            catch (JsonException)
            {
                return null;
            }
        }

        public static string jsonEncode(object json)
        {
            using (var stream = new MemoryStream())
            {
                using (var writer = new Utf8JsonWriter(stream))
                {
                    Write(writer, json);
                }
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        private static object FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    var dictionary = new Dictionary<string, object>();
                    foreach (var property in element.EnumerateObject())
                    {
                        dictionary[property.Name] = FromElement(property.Value);
                    }
                    return dictionary;
                case JsonValueKind.Array:
                    var list = new List<object>();
                    foreach (var item in element.EnumerateArray())
                    {
                        list.Add(FromElement(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    return element.TryGetInt64(out whole) ? (object) whole : element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static void Write(Utf8JsonWriter writer, object value)
        {
            if (value == null)
            {
                writer.WriteNullValue();
            }
            else if (value is string || value is char || value is Enum)
            {
                writer.WriteStringValue(value.ToString());
            }
            else if (value is bool)
            {
                writer.WriteBooleanValue((bool) value);
            }
            else if (value is float || value is double || value is decimal)
            {
                writer.WriteRawValue(Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture));
            }
            else if (value is IConvertible && value.GetType().IsPrimitive)
            {
                writer.WriteRawValue(Convert.ToString(value, CultureInfo.InvariantCulture));
            }
            else if (value is IDictionary)
            {
                writer.WriteStartObject();
                foreach (DictionaryEntry entry in (IDictionary) value)
                {
                    writer.WritePropertyName(entry.Key.ToString());
                    Write(writer, entry.Value);
                }
                writer.WriteEndObject();
            }
            else if (value is IEnumerable)
            {
                writer.WriteStartArray();
                foreach (var item in (IEnumerable) value)
                {
                    Write(writer, item);
                }
                writer.WriteEndArray();
            }
            else
            {
                writer.WriteStringValue(value.ToString());
            }
        }
    }
}
